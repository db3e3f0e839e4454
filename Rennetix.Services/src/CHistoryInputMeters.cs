/*
 * One history entry for input meters: an optional timestamp, a flag for whether the period was
 * complete, and the reading as an IMeterValue. All three are data members, and the class has no
 * logic of its own.
 */
using Rennetix.Services;
using Rennetix.Services.Setup;
using Ixvetia.Validation;
using System;

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CHistoryInputMeters : IHistoryItem
    {
       

        [System.Runtime.Serialization.DataMemberAttribute]
        public DateTime? HistoryDateTime
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public Boolean IsCompletePeriod
        {
            get;
            set;
        }

        /// <summary>
        /// Backs MeterValue and stays null until something assigns it.
        /// </summary>
        IMeterValue m_MeterValue;
        [System.Runtime.Serialization.DataMemberAttribute]
        public IMeterValue MeterValue
        {
            get
            {
                return m_MeterValue;
            }
            set
            {
                m_MeterValue = value;
            }
        }

    }
}
