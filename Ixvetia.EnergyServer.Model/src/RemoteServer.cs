/*
 * A remote server model holding an IP endpoint, a credential, a folder list and transfer flags.
 * The default constructor sets a baseline, and the server-type constructor builds on it and then
 * picks a port. The copy constructor deep-copies the endpoint, credential and folders, so a copy
 * can be edited without touching its source; BaseModel gives the copy a new Id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  [DataContract]
  public class RemoteServer : BaseModel
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public RemoteServer()
      : base()
    {
      EndPoint = new IPEndPoint();
      Credentials = new NetworkCredential();
      Folders = new List<RemoteFolder>();
      // A new server starts with one unnamed folder and passive mode on.
      Folders.Add(new RemoteFolder());
      UsePassive = true;
    }


    /// <summary>
    /// Constructor
    /// </summary>
    public RemoteServer(RemoteServer model)
      : base(model)
    {
      IsActive = model.IsActive;
      // EndPoint and Credentials are dereferenced here, so both must be non-null on the source.
      EndPoint = model.EndPoint.Copy() as IPEndPoint;
      Credentials = model.Credentials.Copy() as Credential;
      // Each folder is copied, so renaming a folder in the copy leaves the source list unchanged.
      Folders = model.Folders.Select(item => item.Copy()).Cast<RemoteFolder>().ToList();
      ServerType = model.ServerType;
      SecureCommunication = model.SecureCommunication;
      UsePassive = model.UsePassive;
      TransfertLogFile = model.TransfertLogFile;
    }

    public RemoteServer(RemoteServerType serverType) 
      : this()
    {
      ServerType = serverType;
      // FTP gets port 21 and a fresh one-folder list; every other server type gets port 80.
      if (ServerType == RemoteServerType.FTP)
      {
        EndPoint.Port = 21;
        Folders = new List<RemoteFolder>();
        Folders.Add(new RemoteFolder());
      }
      else
        EndPoint.Port = 80;
    }
    #endregion

    #region Properties
    [DataMember]
    public bool IsActive { get; set; }

    [DataMember]
    public IPEndPoint EndPoint { get; set; }

    [DataMember]
    public Credential Credentials { get; set; }

    [DataMember]
    public RemoteServerType ServerType { get; set; }

    [DataMember]
    public List<RemoteFolder> Folders { get; set; }

    [DataMember]
    public bool SecureCommunication { get; set; }

    [DataMember]
    public bool UsePassive { get; set; }

    [DataMember]
    public bool TransfertLogFile { get; set; }

    #endregion

    #region Public method

    /// <summary>
    /// Returns a new RemoteServer built by the copy constructor.
    /// </summary>
    public override object Copy()
    {
      return new RemoteServer(this);
    }
    #endregion
  }
}
