/*
 * Serializable BCMS alarm section holding two CBCMSAlarm settings and a count; its text value and
 * unit are empty.
 */
using System;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using System.Linq.Expressions;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// Represents BCMS Alarms section
    /// </summary>
    [DataContract]
    public class CSectionContentAlarmsBCMS : CCfgSectionContentBase, ICfgSectionEvents
    {
        /// <summary>
        /// Creates both alarm objects so neither is null on a new instance; PBCount stays 0 and is
        /// not tied to them here.
        /// </summary>
        public CSectionContentAlarmsBCMS()
        {
            PB1Alarm = new CBCMSAlarm();
            PB2Alarm = new CBCMSAlarm();
        }

        [DataMember]
        public CBCMSAlarm PB1Alarm { get; set; }

        [DataMember]
        public CBCMSAlarm PB2Alarm { get; set; }

        [DataMember]
        public int PBCount { get; set; }

        /// <summary>
        /// Access to content of this value.
        /// </summary>
        public override String Value
        {
            get
            {
                // Always an empty string, whatever the alarms hold.
                String str = string.Empty;
                return str.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Format and provider are ignored.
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
