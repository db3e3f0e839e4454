using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// A DataContract Implementation of CHistoryPower.
    /// </summary>
    [DataContract]
    public class CHistoryPower : IHistoryItem
    {        
        #region IHistoryItem Members
        /// <summary>
        /// HistoryDateTime accessor.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> HistoryDateTime
        {
            get;
            set;
        }
        /// <summary>
        /// IsCompletePeriod accessor.
        /// </summary>
        [DataMember]
        public bool IsCompletePeriod
        {
            get;
            set;
        }
        #endregion



        /// <summary>
        /// The power reading for this history period.
        /// </summary>
        IPower m_Power;
        /// <summary>
        /// IPower accessor
        /// </summary>
        [DataMember]
        public IPower Power
        {
            get
            {
                return m_Power;
            }
            set
            {
                m_Power = value;
            }
        }
    }
}
