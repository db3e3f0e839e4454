using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// Represents apparent Power with value in VA
    /// </summary>
    [DataContract]
    public class CS : CValue, IS
    {
        #region IS Members

        /// <summary>
        /// for private use
        /// </summary>
        protected double m_va=0;

        /// <summary>
        /// Give a CS instance
        /// </summary>
        public CS(){}

        /// <summary>
        /// CS initialization with level defined in VA
        /// </summary>
        /// <param name="va"></param>
        public CS(string va)
        {
            // Parsed with the invariant culture; null gives 0 and unparsable text throws
            // FormatException.
            m_va = System.Convert.ToDouble(va, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// CS initialization with level defined in VA
        /// </summary>
        /// <param name="va"></param>
        public CS(double va)
        {
            m_va = va;
        }

        /// <summary>
		/// Return the default unit which is VA
		/// </summary>
		public override string DefaultUnit
		{
			get { return "VA"; }
		}
		/// <summary>
		/// Return the value
		/// </summary>
		public override string Value
		{
			// Invariant culture gives a locale-independent string such as "230.5", which ToString
			// joins with "VA".
			get { return va.ToString(CultureInfo.InvariantCulture); }
		}

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return va.ToString(format, provider);
        }

        #endregion

        #region IS Members

        /// <summary>
        /// Get or set power in va
        /// </summary>
        [DataMember]
        public double va
        {
            get
            {
                return m_va;
            }
            set
            {
                m_va = value;
            }
        }

        /// <summary>
        /// Get power in kva
        /// </summary>
        public double kva
        {
            // Computed on each read from va; 1500 VA gives 1.5 kVA.
            get { return va / 1000.0; }
        }
        #endregion
    }
}
