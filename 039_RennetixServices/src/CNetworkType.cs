using System;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Wraps a network type enum so it can travel as a value; the default constructor leaves the
    /// enum's zero value.
    /// </summary>
    [DataContract]
    public class CNetworkType : CValue, INetworkType
    {
        private NetworkB30Type m_networkType;

        public CNetworkType() { }

        public CNetworkType(NetworkB30Type networktype)
        {
            m_networkType = networktype;
        }

        [DataMember]
        public NetworkB30Type NetworkType
        {
            get { return m_networkType; }
            set { m_networkType = value; }
        }

        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            get { return m_networkType.ToString(); }
        }

        /// <summary>
        /// Gets a value representing the default unit for the current value.
        /// </summary>
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets a string representing the formatted value based upon a specified format and a format provider.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Passes the format to the enum's ToString; "D" gives the number, "G" the name.
            return m_networkType.ToString(format, provider);
        }
        #endregion
    }
}
