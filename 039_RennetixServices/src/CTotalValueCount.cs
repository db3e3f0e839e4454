/*
 * Holds a count as an int, serialized as TotalInputCount, and renders it as text. Value uses the
 * current culture. ToFormattedString passes the caller's format and provider, so 1500 with "N0"
 * gives "1,500" in an English culture. DefaultUnit is a single space, not an empty string.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Implements the container for TotalValueCount
    /// </summary>
    [DataContract]
    public class CTotalValueCount : CValue, ITotalValueCount
    {
        private int m_TotalValueCount;
        #region IValue Members

        public override string Value
        {
            get { return TotalInputCount.ToString(); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
           return TotalInputCount.ToString(format,provider);
        }

        public override string DefaultUnit
        {
            get { return " "; }
        }

        #endregion



        #region ITotalValueCount Members
        /// <summary>
        /// TotalValueCount accessor.
        /// </summary>
        [DataMember]
        public int TotalInputCount
        {
            get
            {
                return m_TotalValueCount;
            }
            set
            {
                m_TotalValueCount = value;
            }
        }

        #endregion
    }
}
