/*
 * Records one meter reading for a history. It holds a nullable timestamp, a flag for whether the
 * period is complete, and the reading itself as an IMeterValue. All three are DataContract members
 * and keep whatever the caller assigns, with no checks and no defaults beyond null and false.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Rennetix.Services
{
    /// <summary>
    /// A DataContract Implementation of CHistoryInputMeters.
    /// </summary>
    [DataContract]
    public class CHistoryInputMeters:IHistoryItem
    {
        #region IHistoryItem Members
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


        IMeterValue m_MeterValue;
        /// <summary>
        /// IMeterValue Accessor.
        /// </summary>
        [DataMember]
        public IMeterValue MeterValue
        {
            get
            {
                return m_MeterValue;
            }
            set
            {
                m_MeterValue = value ;
            }
        }

    }
}
