using System;
using Ixvetia.Validation;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Error as a percentage, held as float.
    /// </summary>
    [DataContract]
    public class CError : CValue
                        , IError
    {
        #region member variables

        private float m_errorPerc;
        #endregion

        #region constructors

        public CError()
        {
        }

        public CError(float error_perc)
        {
            m_errorPerc = error_perc;
        }

        /// <summary>
        /// float.Parse throws on null, unlike the Convert-based constructors in the sibling
        /// classes, and uses the invariant culture.
        /// </summary>
        public CError(string error_perc)
        {
            m_errorPerc = float.Parse(error_perc, CultureInfo.InvariantCulture);
        }
        #endregion

        #region properties

        public override string Value
        {
            // Uses the invariant culture, matching the parse in the string
            // constructor.
            get { return m_errorPerc.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return m_errorPerc.ToString(format, provider);
        }

        public override string DefaultUnit
        {
            get { return "%"; }
        }

        [DataMember]
        public float Percentage
        {
            get { return m_errorPerc; }
            set { m_errorPerc = value; }
        }
        #endregion
    }
}
