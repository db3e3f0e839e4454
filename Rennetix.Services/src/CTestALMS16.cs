/*
 * Carries one signed 16-bit integer as a CValue, serialized through SourceValue and turned into
 * text either with the invariant culture by Value or with the caller's format and provider by
 * ToFormattedString.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CTestALMS16 : CValue, ITestALMS16
    {
        #region variable
        /// <summary>
        /// Int16 limits the value to -32768 through 32767.
        /// </summary>
        Int16 m_sourceValue = 0;
        #endregion
        #region Constructor
        /// <summary>
        /// Leaves SourceValue at 0.
        /// </summary>
        public CTestALMS16()
        {
        }
        /// <summary>
        /// No range check is needed here, since the Int16 parameter already limits the input.
        /// </summary>
        public CTestALMS16(Int16 SrcVal)
        {
            m_sourceValue = SrcVal;
        }
        #endregion

        #region Data Member
        [DataMember]
        public Int16 SourceValue
        {
            get { return m_sourceValue; }
            set { m_sourceValue = value; }
        }
        #endregion

        #region Override Cvalue

        public override string Value
        {
            // The invariant culture fixes the negative sign, so -1200 always reads "-1200"
            // whatever the thread culture.
            get { return m_sourceValue.ToString(CultureInfo.InvariantCulture); }
        }
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        /// <summary>
        /// Unlike Value, this honours the caller's provider; with "N0" and an invariant provider,
        /// 1200 gives "1,200".
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // A null or empty format gives the general format; an invalid format string throws
            // FormatException.
            return m_sourceValue.ToString(format, provider);
        }
        #endregion
    }
}
