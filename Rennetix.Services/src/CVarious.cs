/*
 * Serializable data holders for alarm and billing state: the name of an alarm in progress, a
 * billing counter with a 64-bit total, a name and an enable flag, and a record of past alarm
 * thresholds with a duration. The classes hold no logic beyond field access and share no state.
 * Each public property wraps a private field and carries DataMember, so the properties, not the
 * fields, form what DataContractSerializer writes and reads.
 */
namespace Rennetix.Services
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Data holder for the name of an alarm; starts empty, never null.
    /// </summary>
    [DataContract]
    public class CAlarmInProgress
    {
        public CAlarmInProgress()
        {
            // DataContractSerializer skips constructors when it deserializes, so an instance read
            // from data that lacks AlarmName keeps null here, and the setter also accepts null.
            m_AlarmName = string.Empty;
        }

        string m_AlarmName;
        /// <summary>
        /// The attribute sits on the property, so the serialized member is named AlarmName, and
        /// renaming the property changes the data contract that readers expect.
        /// </summary>
        [DataMember]
        public string AlarmName
        {
            get { return this.m_AlarmName; }
            set { this.m_AlarmName = value; }
        }
    }



    /// <summary>
    /// Billing counter; unlike CImpulseCounter, Name starts as null.
    /// </summary>
    [DataContract]
    public class CBillingCounter
    {
        public CBillingCounter()
        {
            // These values equal the defaults the runtime already gives the fields, so a new
            // counter starts at zero, unnamed and disabled either way.
            m_TotalValue = 0;
            m_Name = null;
            m_Enable = false;
        }

        /// <summary>
        /// The 64-bit total holds values up to 9223372036854775807 and may be negative, since
        /// nothing here checks the sign.
        /// </summary>
        private Int64 m_TotalValue;
        [DataMember]
        public Int64 TotalValue
        {
            get
            {
                return this.m_TotalValue;
            }
            set
            {
                this.m_TotalValue = value;
            }
        }
        private string m_Name;
        [DataMember]
        public string Name
        {
            get
            {
                return this.m_Name;
            }
            set
            {
                this.m_Name = value;
            }
        }
        private bool m_Enable;
        [DataMember]
        public bool Enable
        {
            get
            {
                return m_Enable;
            }
            set { m_Enable = value; }
        }
    }



    /// <summary>
    /// Past alarm thresholds and duration, all plain 32-bit integers.
    /// </summary>
    [DataContract]
    public class CHistoricalOfAlarms
    {
        public CHistoricalOfAlarms()
        {
            // As in the billing counter, these zeros repeat the field defaults.
            this.m_CurrentAlarmLowerThreshold = 0;
            this.m_CurrentAlarmLowerThresholdValue = 0;
            this.m_CurrentAlarmUpperThreshold = 0;
            this.m_CurrentAlarmUpperThresholdValue = 0;
            this.m_Duration = 0;
        }

        /// <summary>
        /// Copies every field; cHA must not be null.
        /// </summary>
        public CHistoricalOfAlarms(CHistoricalOfAlarms cHA)
        {
            // Every field is a value type, so this field-by-field copy leaves the new object fully
            // independent of cHA, and any field added to the class must also be copied here.
            this.m_CurrentAlarmLowerThreshold = cHA.CurrentAlarmLowerThreshold;
            this.m_CurrentAlarmLowerThresholdValue = cHA.CurrentAlarmLowerThresholdValue;
            this.m_CurrentAlarmUpperThreshold = cHA.CurrentAlarmUpperThreshold;
            this.m_CurrentAlarmUpperThresholdValue = cHA.CurrentAlarmUpperThresholdValue;
            this.m_Duration = cHA.Duration;
        }

        private Int32 m_CurrentAlarmLowerThreshold;
        [DataMember]
        public Int32 CurrentAlarmLowerThreshold
        {
            get
            {
                return this.m_CurrentAlarmLowerThreshold;
            }
            set
            {
                this.m_CurrentAlarmLowerThreshold = value;
            }
        }
        private Int32 m_CurrentAlarmLowerThresholdValue;
        [DataMember]
        public Int32 CurrentAlarmLowerThresholdValue
        {
            get
            {
                return this.m_CurrentAlarmLowerThresholdValue;
            }
            set
            {
                this.m_CurrentAlarmLowerThresholdValue = value;
            }
        }
        private Int32 m_CurrentAlarmUpperThreshold;
        [DataMember]
        public Int32 CurrentAlarmUpperThreshold
        {
            get
            {
                return this.m_CurrentAlarmUpperThreshold;
            }
            set
            {
                this.m_CurrentAlarmUpperThreshold = value;
            }
        }
        private Int32 m_CurrentAlarmUpperThresholdValue;
        [DataMember]
        public Int32 CurrentAlarmUpperThresholdValue
        {
            get
            {
                return this.m_CurrentAlarmUpperThresholdValue;
            }
            set
            {
                this.m_CurrentAlarmUpperThresholdValue = value;
            }
        }
        private Int32 m_Duration;
        [DataMember]
        public Int32 Duration
        {
            get
            {
                return this.m_Duration;
            }
            set
            {
                this.m_Duration = value;
            }
        }
    }
}
