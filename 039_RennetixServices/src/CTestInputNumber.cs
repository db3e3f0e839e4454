/*
 * Holds a float count, exposed as Imp, for data-contract transfer with an empty unit, built from a
 * float or from text. Value prints it with the invariant culture and ToFormattedString with the
 * caller's format and provider.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CTestInputNumber : CValue, ITestInputNumber
    {
        public CTestInputNumber()
        { }

        /// <summary>
        /// Text that is not a number throws FormatException; "12.5" gives 12.5 whatever the client
        /// locale.
        /// </summary>
        public CTestInputNumber(string str_imp)
        {
            // Parsing uses the invariant culture; null gives 0.
            this.m_imp = Convert.ToSingle(str_imp, CultureInfo.InvariantCulture);
        }

        public CTestInputNumber(float imp)
        {
            this.m_imp = imp;
        }

        float m_imp;
        [DataMember]
        public float Imp
        {
            get { return m_imp; }
            set { m_imp = value; }
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        public override string Value
        {
            get
            {
                return Imp.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Imp.ToString(format, provider);
        }
    }
}
