using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// Represents reactive Power with value in var
    /// </summary>
    [DataContract]
    public class CQ : CValue, IQ
    {
        #region IQ Members
        /// <summary>
        /// for private use
        /// </summary>
        protected double m_var = 0;

        /// <summary>
        /// Give a CQ instance
        /// </summary>
        public CQ() { }

        /// <summary>
        /// CQ initialization with level defined in var
        /// </summary>
        /// <param name="var"></param>
        public CQ(string var)
        {
            // Uses the invariant culture, matching the text produced by Value; null
            // yields 0 and non-numeric text throws FormatException.
            m_var = System.Convert.ToDouble(var, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// CQ initialization with level defined in var
        /// </summary>
        /// <param name="var"></param>
        public CQ(double var)
        {
            m_var = var;
        }

        /// <summary>
        /// Get power in kvar
        /// </summary>
        public double kvar
        {
            // Derived from var, not stored; 4200 var reads as 4.2 kvar.
            get { return var / 1000.0; }
        }

        /// <summary>
        /// Get or set power in var
        /// </summary>
        [DataMember]
        public double var
        {
            get
            {
                return m_var;
            }
            set
            {
                m_var = value;
            }
        }
        /// <summary>
        /// Return the default unit which is var
        /// </summary>
        public override string DefaultUnit
        {
            get { return "var"; }
        }
        /// <summary>
        /// Return the value
        /// </summary>
        public override string Value
        {
            // Invariant culture so the serialized text keeps a dot as decimal separator whatever
            // the server locale.
            get { return var.ToString(CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Follows the given provider, so output may differ from Value in its separators.
            return var.ToString(format, provider);
        }
        #endregion
    }
}
