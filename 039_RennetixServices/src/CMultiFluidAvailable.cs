/*
 * Pairs a multi-fluid number with an availability flag and shows the flag as the value text, with
 * no unit. The two-argument constructor sets both fields. The other constructors leave the number
 * at 0 and the flag false until the serialized MultiFluidNumber and IsAvailable properties are
 * assigned. Value and ToFormattedString both return "True" or "False": the format argument is not
 * used, and a Boolean's text does not change with the provider.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;


namespace Rennetix.Services
{
    /// <summary>
    /// Implementation of container for MultiFluidAvailable
    /// </summary>
    [DataContract]
    public class CMultiFluidAvailable : CValue, IMultiFluidAvailable
    {
        private int m_mffNumber;
        private bool m_isAvailable;

        #region Constructors

        public CMultiFluidAvailable()
        {
        }

        public CMultiFluidAvailable(string temp)
        {
        }

        /// <summary>
        /// Order is number first, then flag, so (2, false) marks multi-fluid 2 as not available.
        /// </summary>
        public CMultiFluidAvailable(int mffNumber, bool isAvailable)
        {
            m_isAvailable = isAvailable;
            m_mffNumber = mffNumber;
        }

        #endregion

        #region IValue Members

        /// <summary>
        /// Value Accessor
        /// </summary>
        public override string Value
        {
            get { return this.IsAvailable.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// DefaultUnit Accessor
        /// </summary>
        public override string DefaultUnit
        {
            get { return ""; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return IsAvailable.ToString(provider);
        }
        #endregion

        #region IMultiFluidAvailable Members
        /// <summary>
        /// MultiFluidNumber Accessor
        /// </summary>
        [DataMember]
        public int MultiFluidNumber
        {
            get
            {
                return m_mffNumber;
            }
            set
            {
                m_mffNumber = value;
            }
        }

        /// <summary>
        /// IsAvailable Accessor
        /// </summary>
        [DataMember]
        public bool IsAvailable
        {
            get
            {
                return m_isAvailable;
            }
            set
            {
                m_isAvailable = value;
            }
        }
        #endregion
    }
}
