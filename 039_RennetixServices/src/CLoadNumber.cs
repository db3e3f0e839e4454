/*
 * Holds a load number as an int and renders it for display without a unit. Value formats with the
 * invariant culture, so 12 gives "12". ToFormattedString passes the caller's format and provider
 * to Int32.ToString, so "D3" gives "012". Only LoadNumber is a DataContract member; Value and
 * DefaultUnit are computed and marked XmlIgnore.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml;
using System.Globalization;

namespace Rennetix.Services
{   
    /// <summary>
    /// Implementation of contrainer for LoadNumber
    /// </summary>
    [DataContract]
    public class CLoadNumber : CValue, ILoadNumber
    {
        #region protected members

        /// <summary>
        /// Protected so that subclasses can read or set the number without going through the
        /// property; it defaults to 0.
        /// </summary>
        protected int loadNumber;

        #endregion

        #region Public members

        /// <summary>
        /// LoadNumber accesor
        /// </summary>
        [DataMember]
        public int LoadNumber
        {
            get { return loadNumber; }
            set { loadNumber = value; }
        }

        #endregion

        #region IValue Member

        /// <summary>
        /// LoadNumber Value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string Value
        {
            get { return this.LoadNumber.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// DefaultUnit No specific unit for load number
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string DefaultUnit
        {
            get { return ""; }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.LoadNumber.ToString(format,provider);
        }
        #endregion
    }
}
