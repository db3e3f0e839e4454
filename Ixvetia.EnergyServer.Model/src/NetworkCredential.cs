using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Represents a credential including username and password
  /// </summary>
  [DataContract]
  public class NetworkCredential : Credential
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public NetworkCredential()
      : base()
    {
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    public NetworkCredential(NetworkCredential model)
    {
      // Copies user name, password and AuthentificationPolicy.
      Password = model.Password;
      UserName = model.UserName;
      AuthentificationPolicy = model.AuthentificationPolicy;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Password is stored and serialized as plain text.
    /// </summary>
    [DataMember]
    public string Password { get; set; }

    [DataMember]
    public string UserName { get; set; }

    /// <summary>
    /// Gets or sets the authentification policy to be used for that credential.
    /// This setting affect only network credential for updating firmware of Devires.
    /// </summary>
    public AuthentificationPolicies AuthentificationPolicy { get; set; }
    #endregion

    #region Public methods
    /// <summary>
    /// Returns a new NetworkCredential built by the copy constructor.
    /// </summary>
    public override object Copy()
    {
      return new NetworkCredential(this);
    }

    #endregion
  }
}
