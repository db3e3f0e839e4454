/*
 * Carries a start and an end date-time as serialized members for history queries, and is the base
 * for parameter types that add a load or input number. Both values are stored as given. Nothing
 * checks that the start comes before the end, and both default to DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// DataContract Implementation of container for History parameters
    /// </summary>
    [DataContract]
    public class CHistoryParam
    {
        private DateTime m_StartDateTime;
        private DateTime m_EndDateTime;
        /// <summary>
        /// StartDateTime accessor.
        /// </summary>
        [DataMember]
        public DateTime StartDateTime
        {
            get
            {
                return m_StartDateTime;
            }
            set
            {
                m_StartDateTime=value;
            }
        }
        /// <summary>
        /// EndDateTime accessor.
        /// </summary>
        [DataMember]
        public DateTime EndDateTime
        {
            get
            {
                return m_EndDateTime;
            }
            set
            {
                m_EndDateTime = value;
            }
        }

    }
}
