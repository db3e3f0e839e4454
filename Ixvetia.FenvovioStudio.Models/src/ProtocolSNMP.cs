namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes the SNMP protocol (inherited from Protocol).
    /// </summary>
    [DataContract]
    public class ProtocolSNMP : Protocol
    {
        #region Fields
        /// <summary>
        /// Every member below is serialized as plain strings and enum values by
        /// DataContractSerializer.
        /// </summary>
        private string userName;
        private string authentificationPassword;
        private AuthentificationProtocol authentificationProtocol;
        private string privacyPassword;
        private PrivacyProtocol privacyProtocol;
        private string readCommunity;
        private string writeCommunity;
        private SNMPVersion versionSNMP;
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        [DataMember]
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// Gets or sets the authentification password.
        /// </summary>
        [DataMember]
        public string AuthentificationPassword
        {
            get { return authentificationPassword; }
            set { authentificationPassword = value; }
        }

        /// <summary>
        /// Gets or sets the MD5/SHA authentification protocol.
        /// </summary>
        [DataMember]
        public AuthentificationProtocol AuthentificationProtocol
        {
            // The protocol setting is an enum separate from the password, so both must be set for
            // authentication.
            get { return authentificationProtocol; }
            set { authentificationProtocol = value; }
        }

        /// <summary>
        /// Gets or sets the privacy password.
        /// </summary>
        [DataMember]
        public string PrivacyPassword
        {
            get { return privacyPassword; }
            set { privacyPassword = value; }
        }

        /// <summary>
        /// Gets or sets the NO DES/DES privacy protocol.
        /// </summary>
        [DataMember]
        public PrivacyProtocol PrivacyProtocol
        {
            get { return privacyProtocol; }
            set { privacyProtocol = value; }
        }

        /// <summary>
        /// Gets or sets the RO community.
        /// </summary>
        [DataMember]
        public string ReadCommunity
        {
            // The read and write communities are separate strings; the version setting decides
            // which of these or the user fields apply.
            get { return readCommunity; }
            set { readCommunity = value; }
        }

        /// <summary>
        /// Gets or sets the RW community.
        /// </summary>
        [DataMember]
        public string WriteCommunity
        {
            get { return writeCommunity; }
            set { writeCommunity = value; }
        }

        /// <summary>
        /// Gets or sets the SNMP protocol version.
        /// </summary>
        [DataMember]
        public SNMPVersion VersionSNMP
        {
            get { return versionSNMP; }
            set { versionSNMP = value; }
        }

        #endregion
    }
}
