namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    ///     Model of a Modbus communication property.
    /// </summary>
    [DataContract]
    public class ConnectorModbus : Connector
    {
        /// <summary>
        ///     Default count max for each Modbus communication.
        /// </summary>
        private const int DefaultRetryCount = 3;

        /// <summary>
        ///     Default integer coding.
        /// </summary>
        private const bool DefaultBigEndian = false;

        /// <summary>
        ///     Default timeout for each frame communication with Modbus network.
        /// </summary>
        private const double DefaultTimeout = 6000;

        /// <summary>
        ///     Default interval time between two communication with a same equipment.
        /// </summary>
        private const double DefaultPollingDelay = 10;

        /// <summary>
        ///     PRIVATE
        /// </summary>
        private ProtocolVariation protocol;

        /// <summary>
        ///     PRIVATE
        /// </summary>
        private double timeout;

        /// <summary>
        ///     PRIVATE
        /// </summary>
        private double pollingDelay;

        /// <summary>
        ///     private
        /// </summary>
        private bool bigEndian;

        /// <summary>
        ///     private
        /// </summary>
        private int retryCount;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConnectorModbus" /> class.
        /// </summary>
        public ConnectorModbus()
            : this(ProtocolVariation.ModbusTCP)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConnectorModbus" /> class.
        /// </summary>
        /// <param name="protocol">
        ///     The <see cref="ProtocolVariation" /> used for this instance.
        /// </param>
        public ConnectorModbus(ProtocolVariation protocol)
        {
            // Defaults are set first, then SetProtocol picks the endpoint kind to match the
            // protocol.
            this.BigEndian = DefaultBigEndian;
            this.RetryCount = DefaultRetryCount;
            this.Timeout = DefaultTimeout;
            this.PollingDelay = DefaultPollingDelay;
            // The parameterless constructor passes ModbusTCP, so a default Modbus connector gets
            // an IP endpoint.
            this.SetProtocol(protocol);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConnectorModbus" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model that provides all properties' value.
        /// </param>
        public ConnectorModbus(ConnectorModbus model) : base(model)
        {
            this.BigEndian = model.BigEndian;
            this.RetryCount = model.RetryCount;
            // Protocol is copied without calling SetProtocol; the endpoint comes from the base
            // copy, so the copy keeps its existing endpoint.
            this.Protocol = model.Protocol;
            this.Timeout = model.Timeout;
            this.PollingDelay = model.PollingDelay;
        }

        /// <summary>
        ///     The method used to set a <see cref="ProtocolVariation" />
        /// </summary>
        /// <param name="protocol">
        ///     The <see cref="ProtocolVariation" /> to set.
        /// </param>
        private void SetProtocol(ProtocolVariation protocol)
        {
            // Both serial variants need a SerialEndPoint; every other protocol value falls through
            // to an IPEndPoint.
            if (protocol == ProtocolVariation.ModbusSerial
                || protocol == ProtocolVariation.ModbusRTUSerial)
            {
                // A new serial endpoint starts on port 1.
                this.EndPoint = new SerialEndPoint();
                (this.EndPoint as SerialEndPoint).Port = 1;
            }
            else
            {
                this.EndPoint = new IPEndPoint();
            }

            // Protocol is set last, after the endpoint has been replaced to match it.
            this.Protocol = protocol;
        }

        /// <summary>
        ///     Gets or sets the <see cref="ProtocolVariation" /> that we use in the connector.
        /// </summary>
        [DataMember]
        public ProtocolVariation Protocol
        {
            get
            {
                return this.protocol;
            }

            set
            {
                this.protocol = value;
            }
        }

        /// <summary>
        ///     Gets or sets timeout while communicating with network.
        /// </summary>
        [DataMember]
        public double Timeout
        {
            get
            {
                return this.timeout;
            }

            set
            {
                this.timeout = value;
            }
        }

        /// <summary>
        ///     Gets or sets the interval time between two communications with a same equipment.
        /// </summary>
        [DataMember]
        public double PollingDelay
        {
            get
            {
                return this.pollingDelay;
            }

            set
            {
                this.pollingDelay = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether integers are coded in big endian.
        /// </summary>
        [DataMember]
        public bool BigEndian
        {
            get
            {
                return this.bigEndian;
            }

            set
            {
                this.bigEndian = value;
            }
        }

        /// <summary>
        ///     Gets or sets a count max of exchange with Modbus network.
        /// </summary>
        [DataMember]
        public int RetryCount
        {
            get
            {
                return this.retryCount;
            }

            set
            {
                this.retryCount = value;
            }
        }
        public override object Copy()
        {
            return new ConnectorModbus(this);
        }
        public override object Accept(IConnectorVisitor visitor, object param)
        {
            return visitor.VisitModbusConnector(this, param);
        }
    }
}
