using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// A DataContract Implementation of CHistoryIUV.
    /// </summary>
    [DataContract]
    public class CHistoryIUV : IHistoryItem
    {
        #region IHistoryItem Members
        /// <summary>
        /// Accesscor of HistoryDateTime which returns DateTime
        /// </summary>
        [DataMember]
        public Nullable<DateTime> HistoryDateTime
        {
            get;
            set;
        }
        
        /// <summary>
        /// Accesscor of IsCompletePeriod.
        /// </summary>
        [DataMember]
        public bool IsCompletePeriod
        {
            get;
            set;
        }
        #endregion


        /// <summary>
        /// These lists are never initialised here, so each stays null unless set by the caller or
        /// by deserialization.
        /// </summary>
        List<II> m_Currents;
        /// <summary>
        /// List of II Accessor
        /// </summary>
        [DataMember]
        public List<II> Currents
        {
            get
            {
                return m_Currents;
            }
            set
            {
                m_Currents =  value ;
            }
        }

        List<IVoltage> m_PhaseToPhaseVoltages;
        /// <summary>
        /// List of IVlotage
        /// </summary>
        [DataMember]
        public List<IVoltage> PhaseToPhaseVoltages
        {
            get
            {
                return m_PhaseToPhaseVoltages;
            }
            set
            {
                m_PhaseToPhaseVoltages = value;
            }
        }

        /// <summary>
        /// The member name is the serialized contract name. Renaming it would change the wire
        /// format.
        /// </summary>
        List<IVoltage> m_PhseToNeutralVoltages;
        /// <summary>
        /// List of IVoltage
        /// </summary>
        [DataMember]
        public List<IVoltage> PhseToNeutralVoltages
        {
            get
            {
                return m_PhseToNeutralVoltages;
            }
            set
            {
                m_PhseToNeutralVoltages = value;
            }
        }

    }
}
