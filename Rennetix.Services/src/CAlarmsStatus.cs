/*
 * Holds a list of alarm statuses as a CValue for serialization. The constructor creates the list
 * empty, and AlarmsStatus can replace it, including with null.
 */
namespace Rennetix.Services 
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    [DataContract]
    public class CAlarmsStatus : CValue, IAlarmsStatus
    {
        List<IAlarmStatus> m_alarmsStatus;

        public CAlarmsStatus()
        {
            m_alarmsStatus = new List<IAlarmStatus>();
        }

        public override string Value
        {
            get
            {
                // List ToString returns the list's type name rather than its items, so no status
                // appears in Value or ToFormattedString. If AlarmsStatus was set to null, this
                // throws.
                return m_alarmsStatus.ToString();
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        [DataMember]
        public List<IAlarmStatus> AlarmsStatus
        {
            get
            {
                return m_alarmsStatus;
            }
            set
            {
                m_alarmsStatus = value;
            }
        }

    
    }
}
