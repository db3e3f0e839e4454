/*
 * History entry holding, for one timestamp, lists of current values and of phase-to-phase and
 * phase-to-neutral voltage values, plus whether the covered period was complete. It is not a
 * CValue and has no text form. All three lists start as null because the constructor creates none,
 * so readers must check them or assign them first.
 */
using System;
using System.Collections.Generic;
using Rennetix.Services.Quality;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CHistoryIUV : IHistoryItem
    {
        #region Variables
        private List<II> m_Currents;
        	
        private List<IVoltage> m_PhaseToPhaseVoltages;
        										
        private List<IVoltage> m_PhseToNeutralVoltages;

        
        #endregion
        #region Constructors
        public CHistoryIUV()
        {
  
        }
        #endregion

        #region Properties
        [DataMember]
        public DateTime? HistoryDateTime
        {
            get;
            set;
        }
        [DataMember]
        public bool IsCompletePeriod
        {
            get;set;
        }
        /// <summary>
        /// The setters store the caller's list reference, so later changes to that list appear here
        /// too.
        /// </summary>
        [DataMember]
        public List<II> Currents
        {
            get { return m_Currents ; }
            set { m_Currents = value; }
        }
        [DataMember]
        public List<IVoltage> PhaseToPhaseVoltages
        {
            get { return m_PhaseToPhaseVoltages; }
            set { m_PhaseToPhaseVoltages = value; }
        }
        [DataMember]
        public List<IVoltage> PhseToNeutralVoltages
        {
            get { return m_PhseToNeutralVoltages; }
            set { m_PhseToNeutralVoltages = value; }
        }
        #endregion
    }
}
