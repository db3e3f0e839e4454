/*
 * Wraps a list of alarm log entries as a CValue. The constructor creates the list empty, and the
 * list is the only data carried; the text forms are always empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Alarm;

namespace Rennetix.Services
{
    [DataContract]
    public class CAlarmLogs : CValue, IAlarmLogs
    {
        public CAlarmLogs() 
        {
            Alarms = new List<CAlarmData>();
        }

        [DataMember]
        public IList<CAlarmData> Alarms { get; set; }

        public override string Value
        {
            get
            {
                var value = string.Empty;
                // Value is always empty, because invariant-culture ToString on an empty string
                // returns it unchanged.
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
    }
}
