using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Device data model
  /// </summary>
  [DataContract]
  public class Device : BaseModel
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public Device()
      : base()
    {
      // Starts as empty rather than null, so string operations on it need no null check.
      Localization = string.Empty;
    }

    /// <summary>
    /// The end point is copied only when present, so a device without one keeps a null EndPoint
    /// instead of throwing.
    /// </summary>
    protected Device(Device model)
      : base(model)
    {
      Localization = model.Localization;
      Key = model.Key;
      DeviceType = model.DeviceType;
      ProtocolType = model.ProtocolType;
      Protocol = model.Protocol;
      Disconnected = model.Disconnected;
      if (model.EndPoint != null)
      {
        // The cast gives null if Copy returns something other than an EndPoint.
        EndPoint = model.EndPoint.Copy() as EndPoint;
      }
    }
    #endregion

    #region Properties

    /// <summary>
    /// Key Property
    /// </summary>
    [DataMember]
    public string Key { get; set; }

    /// <summary>
    /// Localization Property
    /// </summary>
    [DataMember]
    public string Localization { get; set; }

    /// <summary>
    /// EndPoint Property
    /// </summary>
    [DataMember]
    public EndPoint EndPoint { get; set; }

    /// <summary>
    /// Disconnected Property
    /// </summary>
    [DataMember]
    public bool Disconnected { get; set; }

    /// <summary>
    /// DeviceType Property
    /// </summary>
    [DataMember]
    public string DeviceType { get; set; }

    /// <summary>
    /// ProtocolType Property
    /// </summary>
    [DataMember]
    public DeviceProtocolType ProtocolType { get; set; }

    /// <summary>
    /// Protocol property containning parameters regarding the protocol to query the device.
    /// </summary>
    [DataMember]
    public Protocol Protocol { get; set; }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns a new Device built by the copy constructor, with a new Id.
    /// </summary>
    public override object Copy()
    {
      return new Device(this);
    }

    #endregion
  }
}
