/*
 * Unitless float count for test input. It is built from a float or from invariant-culture text and
 * printed back by Value in the invariant culture.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CTestInputNumber : CValue
                                 , ITestInputNumber
    {
        #region constructors

        public CTestInputNumber()
        {
        }

        /// <summary>
        /// Convert.ToSingle uses the invariant culture and returns 0 for null text.
        /// </summary>
        public CTestInputNumber(string str_imp)
        {
            m_imp = System.Convert.ToSingle(str_imp, CultureInfo.InvariantCulture);
        }

        public CTestInputNumber(float imp)
        {
            m_imp = imp;
        }
        #endregion

        #region properties

        /// <summary>
        /// Float storage loses precision for large whole counts: above 16777216 not every integer
        /// can be held, so 16777217 reads back as 16777216.
        /// </summary>
        private float m_imp;

        [DataMember]
        public float Imp
        {
            get { return m_imp; }
            set { m_imp = value; }
        }

        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }

        public override string Value
        {
            get { return Imp.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Imp.ToString(format, provider);
        }
        #endregion
    }
}
