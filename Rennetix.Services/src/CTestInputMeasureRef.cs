/*
 * Reference measurement for test input, kept as a float with an empty DefaultUnit, so only the
 * number describes it.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CTestInputMeasureRef : CValue
                                       , ITestInputMeasureRef
    {
        #region constructors

        public CTestInputMeasureRef()
        {
        }

        /// <summary>
        /// Parsed with the invariant culture, so "1.5" reads the same under a culture that uses
        /// a comma as the decimal separator.
        /// </summary>
        public CTestInputMeasureRef(string measure_ref)
        {
            m_measureRef = System.Convert.ToSingle(measure_ref, CultureInfo.InvariantCulture);
        }

        public CTestInputMeasureRef(float measure_ref)
        {
            m_measureRef = measure_ref;
        }
        #endregion

        #region properties

        /// <summary>
        /// The single stored value behind Ref; every constructor and the Ref setter write it, and
        /// no range is enforced.
        /// </summary>
        private float m_measureRef;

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
            get { return Ref.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Formats with the caller's format and provider: "F2" on 1.5 with an invariant
            // provider gives "1.50", while Value prints the invariant text with no format.
            return Ref.ToString(format, provider);
        }
        #endregion
    }
}
