    /*
     * Two serializable data holders: a voltage event record and an impulse counter. The voltage
     * event record has phase-to-phase and single-phase type codes and values, a duration and an
     * optional date. The impulse counter has a total, a name, a unit and an enable flag. Each
     * property reads and writes its private field with no checks, so any value passes through
     * unchanged. Only members marked DataMember are serialized, and the caller or the serializer
     * fills both types one field at a time.
     */
    using System;
    using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CHistoricalOfVoltageEvents
    {
        /// <summary>
        /// Sets every number to zero and the date to null. DataContractSerializer does not run
        /// constructors while deserializing, so these defaults hold only for objects built in code.
        /// </summary>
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
        /// <summary>
        /// Nullable so that an event can carry no date at all; it stays null until a value is
        /// assigned.
        /// </summary>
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
    [DataContract]
    public class CImpulseCounter
    {
        /// <summary>
        /// Starts with an empty name and unit rather than null, a zero total and the counter
        /// disabled.
        /// </summary>
        public CImpulseCounter()
        {
            m_TotalValue = 0;
            m_Name = "";
            m_Unit = "";
            m_Enable = false;
        }

        /// <summary>
        /// Copies TotalValue, Name, Unit and Enable.
        /// </summary>
        public CImpulseCounter(CImpulseCounter cIC)
        {
            // Copies through the properties, so a null argument throws NullReferenceException on
            // this first read. Strings are immutable, so sharing the name and unit references
            // cannot let one copy change the other.
            this.TotalValue = cIC.TotalValue;
            this.Name = cIC.Name;
            this.Unit = cIC.Unit;
            this.Enable = cIC.Enable;
        }
        /// <summary>
        /// A 64-bit total, so counts above the Int32 limit of 2,147,483,647 still fit.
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
}
