/*
 * An endpoint made of an IP address string and a port, defaulting to loopback and port 0. Copies
 * carry the name, address and port, and ToString prints all three unless the endpoint is named
 * "None".
 */
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Represents the end point with an IP address and port
  /// </summary>
  [DataContract]
  public class IPEndPoint : EndPoint
  {
    #region Constant

    public const string DefaultIPAddress = "127.0.0.1";
    public const int DefaultIPPort = 0;
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public IPEndPoint()
      : base()
    {
      Address = DefaultIPAddress;
      Port = DefaultIPPort;
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    public IPEndPoint(IPEndPoint model)
      : base(model)
    {
      // The base copy constructor copies only Name, so the copy gets a new Id from BaseModel.
      Address = model.Address;
      Port = model.Port;
    }
    #endregion

    #region Properties

    [DataMember]
    public string Address { get; set; }

    [DataMember]
    public int Port { get; set; }
    #endregion

    #region Public method

    public override string ToString()
    {
      // Any endpoint named "None" prints just that. Otherwise, for example, Name "Gw", Address
      // "host" and Port 502 give "Gw - host:502".
      return Name == "None" ? "None" : string.Format("{0} - {1}:{2}", Name, Address, Port);
    }

    public override object Copy()
    {
      return new IPEndPoint(this);
    }

    #endregion
  }
}
