/*
 * Adds an optional timestamp to the CU voltage value; a null DateTimeValue means no time was set.
 */
using System;
using System.Runtime.Serialization;


namespace Rennetix.Services
{
    [DataContract]
    public class CUMinMax : CU, IDateTime
    {
        [DataMember]
        public DateTime? DateTimeValue
        {
            get
            {
                return m_DateTimeValue;
            }
            set
            {
                m_DateTimeValue = value;
            }
        }
        /// <summary>
        /// The Equals inherited from CU compares MilliVolts only, so this timestamp does not affect
        /// equality.
        /// </summary>
        private DateTime? m_DateTimeValue = null;
    }
}
