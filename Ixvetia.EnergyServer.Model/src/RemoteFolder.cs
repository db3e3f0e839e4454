/*
 * A named remote folder, used as one entry in a remote server's folder list.
 */
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  [DataContract]
  public class RemoteFolder
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public RemoteFolder()
      : base()
    { 
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public RemoteFolder(RemoteFolder model)
      : base()
    {
      // Only Name is copied. There is no Id here, and Copy is a plain method, not an override.
      Name = model.Name;
    }

    #endregion

    #region Properties
    /// <summary>
    /// Name Property
    /// </summary>
    [DataMember]
    public string Name { get; set; }
    #endregion

    #region Public methods

    public object Copy()
    {
      return new RemoteFolder(this);
    }

    #endregion
  }
}
