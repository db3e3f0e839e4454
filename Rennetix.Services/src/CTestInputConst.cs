/*
 * Test-input constant held as a float with the unit text "i/kWh". Text input is parsed with the
 * invariant culture, and Value prints it back the same way.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CTestInputConst : CValue
                                 , ITestInputConst
    {
        #region constructors

        public CTestInputConst()
        {
        }

        /// <summary>
        /// Invariant-culture parse; null text yields 0 through Convert.ToSingle rather than
        /// throwing.
        /// </summary>
        public CTestInputConst(string str_const)
        {
            m_const = System.Convert.ToSingle(str_const, CultureInfo.InvariantCulture);
        }

        public CTestInputConst(float s_const)
        {
            m_const = s_const;
        }
        #endregion

        #region properties

        private float m_const;

        [DataMember]
        public float Const
        {
            get { return m_const; }
            set { m_const = value; }
        }

        public override string DefaultUnit
        {
            get
            {
                return "i/kWh";
            }
        }

        public override string Value
        {
            get { return Const.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Honours the caller's format and provider, so under a comma culture 1.5 prints as
            // "1,5", though Value gives "1.5".
            return Const.ToString(format, provider);
        }
        #endregion
    }
}
