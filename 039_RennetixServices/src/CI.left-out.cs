using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// Implementation of CI container which implements IValue, II
    /// </summary>
    [DataContract]
    public class CI : CValue, II
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CI()
        {
        }
        /// <summary>
        /// Create an instanciation of CI with A.
        /// </summary>
        /// <param name="A">string</param>
        public CI(string A)
        {
            // The text is parsed with the invariant culture and given in amps. For example, "1.5" is
            // stored as 1500 mA, and invalid text throws.
            m_mA = Convert.ToDouble(A, CultureInfo.InvariantCulture) * 1000;
        }

        /// <summary>
        /// Create an instanciation of CI
        /// </summary>
        /// <param name="mA"></param>
        public CI(double mA)
        {
            // This overload takes milliamps directly, not amps.
            m_mA = mA;
        }


        #region II Member

        /// <summary>
        /// Ampere accessor
        /// </summary>
        public Double Amps
        {
            get
            {
                // Derived from the stored milliamps, so 2500 mA gives 2.5 A.
                return MilliAmps / 1000;
            }
        }
        /// <summary>
        /// Milliamps are the only serialized current field, and Amps is always computed from them.
        /// </summary>
        private double m_mA;
        /// <summary>
        /// MilliAmpere accesor.
        /// </summary>
        [DataMember]
        public double MilliAmps
        {
            get { return m_mA; }
            set { m_mA = value; }
        }

        #endregion

        #region IValue Member

        /// <summary>
        /// Define the default unit for CI.
        /// </summary>
        public override string DefaultUnit
        {
            get { return "A"; }
        }

        /// <summary>
        /// Value is Amps.
        /// </summary>
        public override string Value
        {
            get { return this.Amps.ToString(CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Amps.ToString(format, provider);
        }

        #endregion
    }
}
