/*
 * Pairs a load number with an availability flag and shows the flag as the value text, with no
 * unit. Only the two-argument constructor sets both fields. The other constructors leave the
 * number at 0 and the flag false until the serialized properties are assigned. Value and
 * ToFormattedString both give "True" or "False". The format argument is not used and a Boolean's
 * text does not change with the provider, so the two always agree.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// Implementation of a contrainer for Load Availability 
    /// </summary>
    [DataContract]
    public class CLoadAvailable : CValue, ILoadAvailable
    {
        private int m_loadNumber;
        private bool m_isAvailable;

        #region Constructors

        public CLoadAvailable()
        {
        }

        public CLoadAvailable(string temp)
        {
        }

        /// <summary>
        /// Arguments come number first, then flag, so (3, true) describes load 3 as available.
        /// </summary>
        public CLoadAvailable(int loadNumber, bool isAvailable)
        {
            m_isAvailable = isAvailable;
            m_loadNumber = loadNumber;
        }

        #endregion

        #region ILoadAvailable Members

        /// <summary>
        /// LoadNumber Accessor
        /// </summary>
        [DataMember]
        public int LoadNumber
        {
            get
            {
                return m_loadNumber;
            }
            set
            {
                m_loadNumber = value;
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

        #region IValue Members

        public override string Value
        {
            get { return this.IsAvailable.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }


        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return IsAvailable.ToString(provider);
        }
        #endregion
    }
}
