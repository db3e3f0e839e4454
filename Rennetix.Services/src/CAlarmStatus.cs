/*
 * Wraps one AlarmStatus enum value as a CValue. The text forms come from the enum's ToString, and
 * DefaultUnit is always empty.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CAlarmStatus : CValue, IAlarmStatus
    {
        /// <summary>
        /// Holds the enum's zero value until the second constructor or the property sets it.
        /// </summary>
        private AlarmStatus m_alarmStatus;

        /// <summary>
        /// default ctor
        /// </summary>
        public CAlarmStatus()
        { }

        public CAlarmStatus(AlarmStatus alarmStatus)
        {
            m_alarmStatus = alarmStatus;
        }

        /// <summary>
        /// set or get the alarm status
        /// </summary>
       [DataMember]
        public AlarmStatus AlarmStatus
        {
            get
            {
                return m_alarmStatus;
            }
            set
            {
                m_alarmStatus = value;
            }
        }
       

        public override string Value
        {
            get
            {
                // Gives the enum member name, or the number if the value matches no member.
                return m_alarmStatus.ToString();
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
            // format follows enum format strings, for example "D" for the number and "G" for the
            // name.
            return m_alarmStatus.ToString(format,provider);
        }
    }
}
