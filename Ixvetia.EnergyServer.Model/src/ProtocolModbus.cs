using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Protocol Modbus data model.
  /// Contains all the protocol parameter regarding the modbus protocol
  /// </summary>
  [DataContract]
  public class ProtocolModbus : Protocol
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public ProtocolModbus()
      : base()
    {
    }
    #endregion

    #region Properties
    /// <summary>
    /// Modbus slave address.
    /// Valid address is between 1 and 247
    /// </summary>
    [DataMember]
    public int SlaveAddress { get; set; }
    #endregion

    #region Public methods

    /// <summary>
    /// Two Modbus protocols are equal when they use the same slave address.
    /// </summary>
    public override bool Equals(object obj)
    {
      var result = false;
      var protocol = obj as ProtocolModbus;
      if (protocol != null)
        result = (SlaveAddress == protocol.SlaveAddress);

      return result;
    }

    /// <summary>
    /// Uses the same field as Equals, so equal protocols always have the same hash.
    /// </summary>
    public override int GetHashCode()
    {
      return SlaveAddress.GetHashCode();
    }
    #endregion
  }
}
