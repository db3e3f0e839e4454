/*
 * Shared base for voltage sag and swell events. It adds to CEvent a phase-to-phase and a
 * phase-to-neutral voltage, each with an electrical-parameter kind and a CU value. The constructor
 * creates both CU values, so a new event never starts with null values, while the kinds begin at
 * the enum's zero value.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CVoltageSagSwellEvent : CEvent
    {
        #region Variable
        private CU m_PhaseToPhaseVoltageValue;
        private CU m_PhaseToNeutralVoltageValue;
        private CElectricalParameter.EELECTRICALPARAMETERS m_PhaseToPhaseVoltageType;
        private CElectricalParameter.EELECTRICALPARAMETERS m_PhaseToNeutralVoltageType;

        #endregion
        #region Constructeur
        public CVoltageSagSwellEvent()
        {
            m_PhaseToPhaseVoltageValue = new CU();
            m_PhaseToNeutralVoltageValue = new CU();

        }
        #endregion
        #region Gestion des propriétés

        [DataMember]
        public CElectricalParameter.EELECTRICALPARAMETERS PhaseToPhaseVoltageType
        {
            get { return m_PhaseToPhaseVoltageType; }
            set { m_PhaseToPhaseVoltageType = value; }
        }

        [DataMember]
        public CU PhaseToPhaseVoltageValue
        {
            get { return m_PhaseToPhaseVoltageValue; }
            // The setter accepts null, which undoes the constructor's default.
            set { m_PhaseToPhaseVoltageValue = value; }
        }

        [DataMember]
        public CElectricalParameter.EELECTRICALPARAMETERS PhaseToNeutralVoltageType
        {
            get { return m_PhaseToNeutralVoltageType; }
            set
            {
                m_PhaseToNeutralVoltageType = value;
            }
        }

        [DataMember]
        public CU PhaseToNeutralVoltageValue
        {
            get
            {
                return m_PhaseToNeutralVoltageValue;
            }
            set
            {
                // As with the phase-to-phase value, null may be assigned and is stored as is.
                m_PhaseToNeutralVoltageValue = value;
            }
        }
        #endregion
    }
}
