/*
 * Serializable container for a device's alarm list; it has no text value or unit of its own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using System.Linq.Expressions;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// Represents Diris B30 Alarms section.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CCombinationAlarmNewA40))]
    [KnownType(typeof(CCombinationAlarmB30))]

    public class CSectionContentAlarmsB30 : CCfgSectionContentBase
    {
        /// <summary>
        /// Starts with an empty list so a newly built instance has a non-null Alarms.
        /// DataContractSerializer does not run constructors when deserializing, so a loaded
        /// instance holds whatever the data supplied.
        /// </summary>
        public CSectionContentAlarmsB30()
        {
            Alarms = new List<CAlarmB30>();
        }

        /// <summary>
        /// Collection of alarms. 
        /// </summary>
        [DataMember]
        public IList<CAlarmB30> Alarms { get; set; }

        /// <summary>
        /// Access to content of this value.
        /// </summary>
        public override string Value
        {
            get
            {
                String str = string.Empty;
                // Always yields an empty string, because ToString with a format provider on a
                // string returns the string itself.
                return str.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores format and provider and returns the empty Value.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        public override string DefaultUnit
        {
            get { return String.Empty; }
        }
    }

}
