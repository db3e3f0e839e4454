/*
 * An SMTP-style parameter set for SNMP devices: community strings plus user name, authentication
 * and privacy settings. All eight are data members. Equality stays reference equality inherited
 * from object.
 */
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Protocol SNMP data model
  /// Contains all parameters related to the SNMP protocol.
  /// </summary>
  [DataContract]
  public class ProtocolSNMP : Protocol
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public ProtocolSNMP()
    {
    }
    #endregion

    #region Properties

    /// <summary>
    /// The constructor sets nothing, so all string members start null and all enum members start at
    /// their zero value.
    /// </summary>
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
    public SNMPVersion VersionSNMP { get; set; }

    [DataMember]
    public string UserName { get; set; }

    [DataMember]
    public string WriteCommunity { get; set; }

    #endregion
  }
}
