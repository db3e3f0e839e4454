/*
 * Carries the record of one alarm event for data-contract transfer: lower and upper current-alarm
 * thresholds, each with a separate value field, and a duration in seconds. Every field is an int
 * that starts at zero, and the copy constructor copies all five so a caller can take an
 * independent snapshot.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CHistoricalOfAlarms
    {
        /// <summary>
        /// Each property below passes straight through to its backing field with no range or
        /// ordering check, so a lower threshold above the upper one, or a negative duration, is
        /// kept exactly as given.
        /// </summary>
        int m_CurrentAlarmLowerThreshold;
        /// <summary>
        /// Threshold of an event: Current alarm low
        /// </summary>
        [DataMember]
        public int CurrentAlarmLowerThreshold
        {
            get { return m_CurrentAlarmLowerThreshold; }
            set { m_CurrentAlarmLowerThreshold = value; }
        }

        int m_CurrentAlarmLowerThresholdValue;
        /// <summary>
        /// Threshold of an event: Current alarm low value
        /// </summary>
        [DataMember]
        public int CurrentAlarmLowerThresholdValue
        {
            get { return m_CurrentAlarmLowerThresholdValue; }
            set { m_CurrentAlarmLowerThresholdValue = value; }
        }

        int m_CurrentAlarmUpperThreshold;
        /// <summary>
        /// Threshold of an event: Current alarm upper
        /// </summary>
        [DataMember]
        public int CurrentAlarmUpperThreshold
        {
            get { return m_CurrentAlarmUpperThreshold; }
            set { m_CurrentAlarmUpperThreshold = value; }
        }

        int m_CurrentAlarmUpperThresholdValue;
        /// <summary>
        /// Threshold of an event: Current alarm upper value
        /// </summary>
        [DataMember]
        public int CurrentAlarmUpperThresholdValue
        {
            get { return m_CurrentAlarmUpperThresholdValue; }
            set { m_CurrentAlarmUpperThresholdValue = value; }
        }

        int m_Duration;
        /// <summary>
        /// Duration of an event (sec)
        /// </summary>
        [DataMember]
        public int Duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }


        /// <summary>
        /// These explicit zeros equal the default value of an int. An instance built this way
        /// reports no thresholds and a zero duration.
        /// </summary>
        public CHistoricalOfAlarms()
        {
            m_CurrentAlarmLowerThreshold = 0;
            m_CurrentAlarmLowerThresholdValue = 0;
            m_CurrentAlarmUpperThreshold = 0;
            m_CurrentAlarmUpperThresholdValue = 0;
            m_Duration = 0;
        }

        /// <summary>
        /// Reads the source through its public properties, so a null cHA throws
        /// NullReferenceException on the first read. All five members are value types, so the copy
        /// shares no state with the source, and later edits to either object leave the other
        /// unchanged.
        /// </summary>
        public CHistoricalOfAlarms(CHistoricalOfAlarms cHA)
        {
            m_CurrentAlarmLowerThreshold = cHA.CurrentAlarmLowerThreshold;
            m_CurrentAlarmLowerThresholdValue = cHA.CurrentAlarmLowerThresholdValue;
            m_CurrentAlarmUpperThreshold = cHA.CurrentAlarmUpperThreshold;
            m_CurrentAlarmUpperThresholdValue = cHA.CurrentAlarmUpperThresholdValue;
            m_Duration = cHA.Duration;
        }
    }
}
