/*
 * Records whether a numbered item, identified by IONumber, is available, for data-contract
 * transfer; the two default to 0 and false. Value prints only the availability flag as "True" or
 * "False", leaving the number out, and ToFormattedString ignores its format and provider.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CStateAvailable : CValue, IStateAvailable
    {
        public CStateAvailable(int ioNumber, bool isAvailable)
        {
            m_ioNumber = ioNumber;
            m_isAvailable = isAvailable;
        }

        public CStateAvailable()
        { }

        public override string Value
        {
            get
            {
                return m_isAvailable.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return String.Empty;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// Defaults to 0 through the initialiser when the parameterless constructor is used; it
        /// never appears in Value.
        /// </summary>
        int m_ioNumber = 0;
        [DataMember]
        public int IONumber
        {
            get { return m_ioNumber; }
            set { m_ioNumber = value; }
        }
        
        /// <summary>
        /// True if available ; false if not
        /// </summary>
        bool m_isAvailable = false;
        [DataMember]
        public bool IsAvailable
        {
            get { return m_isAvailable; }
            set { m_isAvailable = value; }
        }
    }
}
