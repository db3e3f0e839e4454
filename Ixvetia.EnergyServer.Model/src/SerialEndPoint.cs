using System.Runtime.Serialization;
using System.IO.Ports;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Represents the end point with a serial communication
  /// </summary>
  [DataContract]
  public class SerialEndPoint : EndPoint
  {
    #region Constant
    /// <summary>
    /// Default Port Identifier
    /// </summary>
    public const int DefaultPort = 1;
    /// <summary>
    /// Default Baud Rate
    /// </summary>
    public const BaudRate DefaultBaudRate = BaudRate.Baud9600;
    /// <summary>
    /// Default Data Bits
    /// </summary>
    public const DataBits DefaultDataBits = DataBits.Eight;
    /// <summary>
    /// Default Stop Bits
    /// </summary>
    public const StopBits DefaultStopBits = StopBits.One;
    /// <summary>
    /// Default Parity
    /// </summary>
    public const Parity DefaultParity = Parity.None;
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public SerialEndPoint()
      : base()
    {
      // The defaults describe the line as port 1, 9600 baud, 8 data bits, one stop bit and no
      // parity.
      Port = DefaultPort;
      BaudRate = DefaultBaudRate;
      DataBits = DefaultDataBits;
      StopBits = DefaultStopBits;
      Parity = DefaultParity;
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    public SerialEndPoint(SerialEndPoint model)
      : base(model)
    {
      // Copies every line setting so the copy opens the port the same way as the source.
      BaudRate = model.BaudRate;
      DataBits = model.DataBits;
      Parity = model.Parity;
      StopBits = model.StopBits;
      Port = model.Port;
    }
    #endregion

    #region Properties

    /// <summary>
    /// Port Property
    /// </summary>
    [DataMember]
    public int Port { get; set; }

    /// <summary>
    /// BaudRate Property
    /// </summary>
    [DataMember]
    public BaudRate BaudRate { get; set; }

    /// <summary>
    /// DataBits Property
    /// </summary>
    [DataMember]
    public DataBits DataBits { get; set; }

    /// <summary>
    /// StopBits Property
    /// </summary>
    [DataMember]
    public StopBits StopBits { get; set; }

    /// <summary>
    /// Parity Property
    /// </summary>
    [DataMember]
    public Parity Parity { get; set; }
    #endregion

    #region Public method

    /// <summary>
    /// Returns a new SerialEndPoint with the same line settings.
    /// </summary>
    public override object Copy()
    {
      return new SerialEndPoint(this);
    }

    #endregion
  }
}
