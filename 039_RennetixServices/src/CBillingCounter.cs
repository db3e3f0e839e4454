/*
 * Holds one billing counter for data-contract transfer: a 64-bit running total, a name and an
 * enable flag. Each property passes straight through to its private field, with no checks.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Class used to represent a single billing counter
    /// </summary>
    [DataContract]
    public class CBillingCounter
    {
        private long m_TotalValue;
        private string m_Name;
        private bool m_Enable;

        /// <summary>
        /// A new counter starts at zero, with a null name and disabled, so code reading Name must
        /// allow for null until it is assigned.
        /// </summary>
        public CBillingCounter()
        {
            m_TotalValue = 0;
            m_Name = null;
            m_Enable = false;
        }

        [DataMember]
        public long TotalValue
        {
            get { return m_TotalValue; }
            set { m_TotalValue = value; }
        }

        [DataMember]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        [DataMember]
        public bool Enable
        {
            get { return m_Enable; }
            set { m_Enable = value; }
        }
    }
}
