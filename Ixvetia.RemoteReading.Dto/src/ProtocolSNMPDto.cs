/*
 * Holds the SNMP settings: version, read and write communities, and a user name with
 * authentication and privacy protocols and their passwords.
 */
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ProtocolSNMPDto : ProtocolDto
    {
        public ProtocolSNMPDto()
        {

        }

        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string AuthentificationPassword { get; set; }
        [DataMember]
        public AuthentificationProtocol AuthentificationProtocol { get; set; }
        [DataMember]
        public string PrivacyPassword { get; set; }
        [DataMember]
        public PrivacyProtocol PrivacyProtocol { get; set; }
        [DataMember]
        public string ReadCommunity { get; set; }
        [DataMember]
        public string WriteCommunity { get; set; }
        [DataMember]
        public SnmpVersion SNMPVersion { get; set; }

        public override string ToString()
        {
            // Passwords are masked: any non-empty password prints as "****", while a null or empty
            // one prints as nothing, so the text shows whether a password is set without revealing
            // it. Community strings are printed unmasked.
            return string.Format("UserName={0}, WriteCommunity={1}, ReadCommunity={2}, SNMPVersion={3}, AuthentificationProtocol={4}, AuthentificationPassword={5}, PrivacyProtocol={6}, PrivacyPassword={7}",
                UserName, WriteCommunity, ReadCommunity, SNMPVersion, AuthentificationProtocol,
                string.IsNullOrEmpty(AuthentificationPassword) ? AuthentificationPassword : "****",
                PrivacyProtocol,
                string.IsNullOrEmpty(PrivacyPassword) ? PrivacyPassword : "****");
        }

    }
}
