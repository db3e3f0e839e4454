/*
 * Lists SNMP versions and the authentication and privacy protocols; One and Two are valued 0 and
 * 1, while Three is 3.
 */
namespace Ixvetia.EnergyServer.Model
{
    public enum SNMPVersion
    {
        One,
        Two,
        Three = 3

    }
    public enum AuthentificationProtocol
    {
        None,
        Md5,
        Sha
    }

    public enum PrivacyProtocol
    {
        None,
        Des,
        TripleDes,
        Aes128,
        Aes192,
        Aes256
    }

}
