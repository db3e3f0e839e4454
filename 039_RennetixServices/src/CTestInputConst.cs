/*
 * Holds a float constant for data-contract transfer, reported with unit "i/kWh", built from a
 * float or from text. Value prints it with the invariant culture and ToFormattedString with the
 * caller's format and provider.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CTestInputConst : CValue, ITestInputConst
    {
        public CTestInputConst()
        { }

        public CTestInputConst(string str_const)
        {
            // Convert.ToSingle uses the invariant culture; null gives 0, and text that is not a
            // number throws.
            this.m_const = Convert.ToSingle(str_const, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Stores the float as given; no range check is made, so zero or negative constants pass
        /// through.
        /// </summary>
        public CTestInputConst(float s_const)
        {
            this.m_const = s_const;
        }

        float m_const;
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
            get
            {
                return Const.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// For example 1000 with "F1" gives "1000.0".
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Const.ToString(format, provider);
        }
    }
}
