/*
 * Holds a serializable list of output alarm entries as one configuration section. The constructor
 * starts the list empty so entries can be added at once. Value and DefaultUnit are empty strings,
 * and ToFormattedString ignores its format and provider and returns Value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentOutputAlarms : CCfgSectionContentBase, ICfgSectionOutputAlarms
    {
        public CSectionContentOutputAlarms()
        {
            OutputAlarms = new List<CfgOutputAlarm>();
        }

        #region Properties
        [DataMember]
        public List<CfgOutputAlarm> OutputAlarms { get; set; }

        public override string Value
        {
            // Always empty; the invariant culture changes nothing when formatting a string.
            get { return (string.Empty).ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        #endregion

        #region Functions
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion
    }
}
