/*
 * Holds a multi-fluid number as an int and renders it as text with no unit. Value formats with the
 * invariant culture, so 7 gives "7". ToFormattedString hands the caller's format and provider to
 * Int32.ToString, so "D2" gives "07". Only MultiFluidNumber is a DataContract member. Value and
 * DefaultUnit are computed on each read and marked XmlIgnore, which keeps them out of XML
 * serialization.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Implementation of container for MultiFluidNumber
    /// </summary>
    [DataContract]
    public class CMultiFluidNumber : CValue, IMultiFluidNumber
    {
        #region protected members

        /// <summary>
        /// Protected so that derived types can use the number directly; it defaults to 0.
        /// </summary>
        protected int multiFluidNumber;

        #endregion

        #region Public accessors

        /// <summary>
        /// MultiFluidNumber accessor
        /// </summary>
        [DataMember]
        public int MultiFluidNumber
        {
            get { return multiFluidNumber; }
            set { multiFluidNumber = value; }
        }

        #endregion

        #region IValue Members

        /// <summary>
        /// ValueAccessor
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string Value
        {
            get { return this.MultiFluidNumber.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// DefaultUnit accessor of MultiFluidNumber
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string DefaultUnit
        {
            get { return ""; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return MultiFluidNumber.ToString(format, provider);
        }
        #endregion

    }
}
