/*
 * Holds a float reference value, exposed as Ref, for data-contract transfer with an empty unit. It
 * can be built from a float or from text; Value prints it with the invariant culture and
 * ToFormattedString with the caller's format and provider.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CTestInputMeasureRef : CValue, ITestInputMeasureRef
    {
        public CTestInputMeasureRef()
        { }

        /// <summary>
        /// Null text stores 0, while text that is not a number throws FormatException.
        /// </summary>
        public CTestInputMeasureRef(string measure_ref)
        {
            // Parsing uses the invariant culture, so the decimal separator does not depend on the client
            // locale.
            this.m_measureRef = Convert.ToSingle(measure_ref, CultureInfo.InvariantCulture);
        }

        public CTestInputMeasureRef(float measure_ref)
        {
            this.m_measureRef = measure_ref;
        }

        float m_measureRef;
        [DataMember]
        public float Ref
        {
            get { return m_measureRef; }
            set { m_measureRef = value; }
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
            get
            {
                return Ref.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// For example 0.25 with "F3" gives "0.250".
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Ref.ToString(format, provider);
        }
    }
}
