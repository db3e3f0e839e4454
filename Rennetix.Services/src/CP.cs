using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// Represents Power with value in Watts
    /// </summary>
    [DataContract]
    public class CP : CValue, IP
    {
        #region IP Members
        private double m_watts = 0;

        /// <summary>
        /// Give a CP instance
        /// </summary>
        public CP() { }

        /// <summary>
        /// CP initialization with level defined in Watts
        /// </summary>
        /// <param name="watts"></param>
        public CP(string watts)
        {
            // Parsed with the invariant culture, so "1.5" reads the same by any
            // locale; a null string gives 0 and text that is not a number throws FormatException.
            m_watts = System.Convert.ToDouble(watts, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// CP initialization with level defined in Watts
        /// </summary>
        /// <param name="watts"></param>
        public CP(double watts)
        {
            m_watts = watts;
        }

        /// <summary>
        /// Get or set power in Watts
        /// </summary>
        [DataMember]
        public double Watts
        {
            get
            {
                return m_watts;
            }
            set
            {
                m_watts = value;
            }
        }

        /// <summary>
        /// Get power in kWatts
        /// </summary>
        public double kWatts
        {
            // Derived only from Watts, never stored; 2500 W reads as 2.5 kW.
            get { return m_watts / 1000.0; }
        }

		/// <summary>
		/// Return the default unit which is W
		/// </summary>
		public override string DefaultUnit
		{
			get { return "W"; }
		}
		/// <summary>
		/// Return the value
		/// </summary>
		public override string Value
		{
			// Invariant culture keeps the decimal point a dot, so ToString gives "1500.5 W" on any
			// machine.
			get { return Watts.ToString(CultureInfo.InvariantCulture); }
		}

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Unlike Value, this uses the caller's format and provider, so the decimal separator
            // follows the provider.
            return Watts.ToString(format, provider);
        }
        #endregion
    }
}
