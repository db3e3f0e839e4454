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
            m_AlarmName = string.Empty;
        }

        string m_AlarmName;
        [DataMember]
        public string AlarmName
        {
            get { return this.m_AlarmName; }
            set { this.m_AlarmName = value; }
        }
    }

    /// <summary>
    /// Flat record of a past voltage event; types are raw 16-bit codes and Date stays null until
    /// set.
    /// </summary>
    [DataContract]
    public class CHistoricalOfVoltageEvents
    {
        public CHistoricalOfVoltageEvents()
        {
            m_PhaseToPhaseVoltageType = 0;
            m_PhaseToPhaseVoltageValue = 0;
            m_SimplePhaseVoltageType = 0;
            m_SimplePhaseVoltageValue = 0;
            m_Duration = 0;
            m_Date = null;
        }
        private UInt16 m_PhaseToPhaseVoltageType;
        [DataMember]
        public UInt16 PhaseToPhaseVoltageType
        {
            get
            {
                return this.m_PhaseToPhaseVoltageType;
            }
            set
            {
                this.m_PhaseToPhaseVoltageType = value;
            }
        }
        private double m_PhaseToPhaseVoltageValue;
        [DataMember]
        public double PhaseToPhaseVoltageValue
        {
            get
            {
                return this.m_PhaseToPhaseVoltageValue;
            }
            set
            {
                this.m_PhaseToPhaseVoltageValue = value;
            }
        }
        private UInt16 m_SimplePhaseVoltageType;
        [DataMember]
        public UInt16 SimplePhaseVoltageType
        {
            get
            {
                return this.m_SimplePhaseVoltageType;
            }
            set
            {
                this.m_SimplePhaseVoltageType = value;
            }
        }
        private double m_SimplePhaseVoltageValue;
        [DataMember]
        public double SimplePhaseVoltageValue
        {
            get
            {
                return this.m_SimplePhaseVoltageValue;
            }
            set
            {
                this.m_SimplePhaseVoltageValue = value;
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
        private DateTime? m_Date;
        [DataMember]
        public DateTime? Date
        {
            get
            {
                return this.m_Date;
            }
            set
            {
                this.m_Date = value;
            }
        }
    }

    /// <summary>
    /// Impulse counter with its name, unit and enabled state.
    /// </summary>
    [DataContract]
    public class CImpulseCounter
    {
        public CImpulseCounter()
        {
            m_TotalValue = 0;
            m_Name = "";
            m_Unit = "";
            m_Enable = false;
        }

        /// <summary>
        /// Copies only TotalValue and Enable, so Name and Unit come out null, not the empty strings
        /// the default constructor sets.
        /// </summary>
        public CImpulseCounter(CImpulseCounter cIC)
        {
            this.TotalValue = cIC.TotalValue;
            this.Enable = cIC.Enable;
        }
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

        private string m_Unit;
        [DataMember]
        public string Unit
        {
            get
            {
                return this.m_Unit;
            }
            set
            {
                this.m_Unit = value;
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
    /// Billing counter; unlike CImpulseCounter, Name starts as null.
    /// </summary>
    [DataContract]
    public class CBillingCounter
    {
        public CBillingCounter()
        {
            m_TotalValue = 0;
            m_Name = null;
            m_Enable = false;
        }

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
