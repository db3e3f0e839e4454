/*
 * Option sets for SNMP security protocols and versions; SnmpVersion.Three has value 3, skipping 2.
 */
namespace Rennetix.ProtocolSNMP {
    public enum AuthentificationProtocol {
        None = 0,
        Md5,
        Sha

    };

    public enum PrivacyProtocol {
        None = 0,
        Des,
        TripleDes,
        Aes128,
        Aes192,
        Aes256

    };

    public enum SnmpVersion {
        One = 0,
        Two = 1,
        Three = 3
    };

}
