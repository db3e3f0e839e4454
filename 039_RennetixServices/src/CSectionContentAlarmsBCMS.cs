/*
 * Configuration section holding two CBCMSAlarm instances, PB1Alarm and PB2Alarm, together with a
 * PBCount. The constructor creates both alarms, so neither is null after construction. Their
 * ValidationManagers stay null, though, until InitializeValidation is called on each one, which
 * this class does not do. Nothing here ties PBCount to the two alarm instances. As a CValue, the
 * section shows no text.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentAlarmsBCMS : CCfgSectionContentBase, ICfgSectionEvents
    {

        #region members
        private CBCMSAlarm m_PB1Alarm;
        private CBCMSAlarm m_PB2Alarm;
        /// <summary>
        /// Stored as given; no rule in this class limits it to 0, 1 or 2.
        /// </summary>
        private int m_PBCount;
        #endregion

        #region ctor
        public CSectionContentAlarmsBCMS() : base()
        {
            // CBCMSAlarm's constructor sets nothing, so both alarms start with every threshold at
            // 0.
            PB1Alarm = new CBCMSAlarm();
            PB2Alarm = new CBCMSAlarm();
        }
        #endregion

        #region public properties
        /// <summary>
        /// Replaceable as a whole through the setter; a new instance brings its own
        /// ValidationManager state, which may be null.
        /// </summary>
        [DataMember]
        public CBCMSAlarm PB1Alarm
        {
            get
            {
                return m_PB1Alarm;
            }
            set
            {
                m_PB1Alarm = value;
            }
        }
        [DataMember]
        public CBCMSAlarm PB2Alarm
        {
            get
            {
                return m_PB2Alarm;
            }
            set
            {
                m_PB2Alarm = value;
            }
        }
        [DataMember] public int PBCount
        {
            get 
            {
                return m_PBCount;
            }
            set
            {
                m_PBCount = value;
            }
        }

        /// <summary>
        /// Always empty: ToString with the invariant culture returns the empty string unchanged.
        /// </summary>
        public override string Value
        {
            get
            {
                string value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }
        #endregion


        // Override to avoid never displayed string from back-end
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Ignores format and provider, so the section always formats as an empty string.
            return this.Value;
        }

        /// <summary>
        /// Empty unit, since the section has no numeric value to label.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }

        }
    }
}
