    /*
     * Declares event records that share an abstract base holding a nullable duration. The alarm
     * event adds an alarm number and a lower and an upper threshold, each given as a parameter
     * type and a value. The voltage sag and swell event pairs a phase-to-phase and a
     * phase-to-neutral voltage, each as a type and a CU value created in the constructor.
     */
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CAlarmEvent : CEvent
    {
        /// <summary>
        /// Does no setup of its own, so the threshold values start at 0 and the threshold types at
        /// their enum default.
        /// </summary>
        public CAlarmEvent() : base()
        {

        }

        [DataMember]
        public int AlarmNumber { get; set; }

        [DataMember]
        public CElectricalParameter.EELECTRICALPARAMETERS LowerThresholdType { get; set; }
        [DataMember]
        public CElectricalParameter.EELECTRICALPARAMETERS UpperThresholdType { get; set; }
        [DataMember]
        public double LowerThresholdValue { get; set; }
        [DataMember]
        public double UpperThresholdValue { get; set; }

    }
    [DataContract]
    public abstract class CEvent
    {
        /// <summary>
        /// Null means no duration has been set, which keeps an unknown duration apart from a zero
        /// TimeSpan.
        /// </summary>
        private TimeSpan? m_Duration;
        [DataMember]
        public TimeSpan? Duration
        {
            get
            {
                return m_Duration;
            }
            set
            {
                m_Duration = value;
            }
        }
    }
    [DataContract]
    public class CVoltageSagSwellEvent : CEvent
    {
        public CVoltageSagSwellEvent()
            : base()
        {
            // Both CU values are created here, so the getters return objects right after
            // construction; with DataContractSerializer this constructor does not run on
            // deserialization, so they are then filled from the serialized members.
            m_PhaseToPhaseVoltageValue = new CU();
            m_PhaseToNeutralVoltageValue = new CU();
        }
        [DataMember]
        public CElectricalParameter.EELECTRICALPARAMETERS PhaseToPhaseVoltageType { get; set; }
        private CU m_PhaseToPhaseVoltageValue;
        [DataMember]
        public CU PhaseToPhaseVoltageValue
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
        [DataMember]
        public CElectricalParameter.EELECTRICALPARAMETERS PhaseToNeutralVoltageType { get; set; }
        private CU m_PhaseToNeutralVoltageValue;
        [DataMember]
        public CU PhaseToNeutralVoltageValue
        {
            get
            {
                return this.m_PhaseToNeutralVoltageValue;
            }
            set
            {
                this.m_PhaseToNeutralVoltageValue = value;
            }
        }

    }
}
