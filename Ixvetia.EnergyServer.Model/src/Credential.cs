/*
 * Abstract credential for data contracts; KnownType lets a NetworkCredential deserialize where
 * Credential is declared.
 */
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  [DataContract]
  [KnownType(typeof(NetworkCredential))]
  public abstract class Credential
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    protected Credential()
    {
    }
    #endregion

    #region Public method

    public abstract object Copy();
    #endregion
  }
}
