namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    #region Classes

    /// <summary>
    /// Class EndPoint.
    /// </summary>
    [DataContract]
    [KnownType(typeof(IPEndPoint))]
    [KnownType(typeof(SerialEndPoint))]
    public class EndPoint : BaseModel
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EndPoint" /> class.
        /// </summary>
        protected EndPoint()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndPoint" /> class.
        /// </summary>
        /// <param name="model">The model.</param>
        protected EndPoint(EndPoint model)
            : base(model)
        {
            // Base fields are copied by the base constructor. Only Description and Name are added
            // here.
            Description = model.Description;
            Name = model.Name;
        }

        #endregion

        /// <summary>
        /// Shared placeholder named "None" for when no endpoint is chosen. It is a single mutable
        /// static instance, so changing it affects every user.
        /// </summary>
        public static EndPoint EmptyObject = new EndPoint { Name = "None" };
        #region id="Methods"

        /// <summary>
        /// Copiers cet instance
        /// </summary>
        /// <returns>An object where the type can cast in herited model</returns>
        public override object Copy()
        {
            return new EndPoint(this);
        }

        #endregion
    }


    /// <summary>
    /// Class IPEndPoint.
    /// </summary>
    [DataContract]
    public class IPEndPoint : EndPoint
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IPEndPoint" /> class.
        /// </summary>
        public IPEndPoint()
        {
            // A new IP endpoint points to the local loopback address with port 0 until it is
            // configured.
            Address = DefaultIPAddress;
            Port = DefaultIPPort;
           
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IPEndPoint" /> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public IPEndPoint(IPEndPoint model)
            : base(model)
        {
            Address = model.Address;
            Port = model.Port;
        }

        #endregion

        #region Public Constants

        /// <summary>
        /// The default IP address
        /// </summary>
        public const string DefaultIPAddress = "127.0.0.1";

        /// <summary>
        /// The default IP port
        /// </summary>
        public const int DefaultIPPort = 0;

        #endregion



        #region Properties

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>The address.</value>
        [DataMember]
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        [DataMember]
        public int Port { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            return Name == "None" ? "None" : string.Format("{0} - {1}:{2}", Name, Address, Port);
        }

        /// <summary>
        /// Copiers cet instance
        /// </summary>
        /// <returns>An object where the type can cast in herited model</returns>
        public override object Copy()
        {
            return new IPEndPoint(this);
        }

        #endregion
    }

    /// <summary>
    /// Class Serial EndPoint.
    /// </summary>
    [DataContract]
    public class SerialEndPoint : EndPoint
    {
        #region Properties

        /// <summary>
        /// Gets or sets the option.
        /// </summary>
        /// <value>The option.</value>
        [DataMember]
        public ConnectorOption Option { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        [DataMember]
        public int Port { get; set; }

        /// <summary>
        /// Gets or sets the Baud rate.
        /// </summary>
        /// <value>The Baud rate.</value>
        [DataMember]
        public BaudRate BaudRate { get; set; }

        /// <summary>
        /// Gets or sets the data bits.
        /// </summary>
        /// <value>The data bits.</value>
        [DataMember]
        public DataBits DataBits { get; set; }

        /// <summary>
        /// Gets or sets the stop bits.
        /// </summary>
        /// <value>The stop bits.</value>
        [DataMember]
        public global::System.IO.Ports.StopBits StopBits { get; set; }

        /// <summary>
        /// Gets or sets the Parity.
        /// </summary>
        /// <value>The Parity.</value>
        [DataMember]
        public global::System.IO.Ports.Parity Parity { get; set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialEndPoint" /> class.
        /// </summary>
        public SerialEndPoint()
        {
            // Defaults give serial port 1 at 9600 baud, 8 data bits, one stop bit and no parity.
            Port = DefaultPort;
            BaudRate=DefaultBaudRate;
            DataBits = DefaultDataBits;
            StopBits = DefaultStopBits;
            Parity = DefaultParity;
            // No connector option is set until one is assigned explicitly.
            Option = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialEndPoint" /> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public SerialEndPoint(SerialEndPoint model)
            : base(model)
        {
            BaudRate = model.BaudRate;
            DataBits = model.DataBits;
            Parity=model.Parity;
            StopBits=model.StopBits;
            Port = model.Port;
            // A null option stays null in the copy. Otherwise the copy gets its own copy of the
            // option, not a shared reference.
            if (model.Option != null)
            {
                // If Copy returns something that is not a ConnectorOption, the as cast leaves
                // Option null.
                Option = model.Option.Copy() as ConnectorOption;
            }
        }

        #endregion

        #region Public Constants

        /// <summary>
        /// The default  Port
        /// </summary>
        public const int DefaultPort = 1;

        /// <summary>
        /// The default  baud rate
        /// </summary>
        public const BaudRate DefaultBaudRate = BaudRate.Baud9600;

        /// <summary>
        /// The default  data bits
        /// </summary>
        public const DataBits DefaultDataBits = DataBits.Eight;

        /// <summary>
        /// The default  stop bits
        /// </summary>
        public const global::System.IO.Ports.StopBits DefaultStopBits = global::System.IO.Ports.StopBits.One;

        /// <summary>
        /// The default  parity
        /// </summary>
        public const global::System.IO.Ports.Parity DefaultParity = global::System.IO.Ports.Parity.None;

        #endregion

        #region id="Methods"

        /// <summary>
        /// Copiers cet instance
        /// </summary>
        /// <returns>An object where the type can cast in herited model</returns>
        public override object Copy()
        {
            return new SerialEndPoint(this);
        }

        #endregion
    }
    #endregion
}
