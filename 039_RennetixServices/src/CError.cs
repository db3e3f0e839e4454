/*
 * Holds an error as a float percentage for data-contract transfer, built from a float or from
 * invariant-culture text, and reports it through the CValue overrides with a fixed "%" unit. Value
 * gives invariant text, for example 0.5f gives "0.5", while ToFormattedString applies the caller's
 * format and provider.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CError : CValue, IError
    {
        public CError()
        { }

        public CError(float error_perc)
        {
            this.m_errorPerc = error_perc;
        }

        public CError(string error_perc)
        {
            // Single.Parse throws on null, unlike the Convert-based string constructors elsewhere,
            // and it uses the invariant culture.
            this.m_errorPerc = Single.Parse(error_perc, CultureInfo.InvariantCulture);
        }

        public override string Value
        {
            get
            {
                return m_errorPerc.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Unlike Value, the caller's provider decides the decimal separator here, e.g. 0.5 with
        /// "F2" and a French culture gives "0,50".
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return m_errorPerc.ToString(format, provider);
        }

        public override string DefaultUnit
        {
            get
            {
                return "%";
            }
        }

        float m_errorPerc;
        [DataMember]
        public float Percentage
        {
            get { return m_errorPerc; }
            set { m_errorPerc = value; }
        }
    }
}
