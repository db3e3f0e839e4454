using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Local server data model.
  /// Contains parameters related to the installation site name.
  /// </summary>
  [DataContract]
  public class LocalServer : BaseModel
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public LocalServer()
      : base()
    {
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    public LocalServer(LocalServer model)
      : base(model)
    {
      // Copies the site name on top of the Name set by the base copy constructor.
      SiteName = model.SiteName;
    }
    #endregion

    #region Properties

    /// <summary>
    /// Site name Property
    /// </summary>
    [DataMember]
    public string SiteName { get; set; }
    #endregion

    #region Public method

    /// <summary>
    /// Returns a new LocalServer built by the copy constructor.
    /// </summary>
    public override object Copy()
    {
      return new LocalServer(this);
    }

    public override string ToString()
    {
      // Example output: "SiteName=Plant::Name=Main".
      return string.Format("SiteName={0}::Name={1}", SiteName, Name);
    }

    #endregion
  }
}
