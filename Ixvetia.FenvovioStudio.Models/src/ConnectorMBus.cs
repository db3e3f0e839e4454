namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    ///     Model of a MBus communication property.
    /// </summary>
    [DataContract]
    public class ConnectorMBus : Connector
    {
        /// <summary>
        ///     Default count max for each MBus communication.
        /// </summary>
        private const int DefaultRetryCount = 3;
        /// <summary>
        ///     Default timeout for each frame communication with MBus network.
        /// </summary>
        private const double DefaultTimeout = 330;
        /// <summary>
        ///     Default use of the option receiver.
        /// </summary>
        private const bool DefaultOptionReceiver = false;
        /// <summary>
        ///     PRIVATE
        /// </summary>
        private double timeout;
        /// <summary>
        ///     PRIVATE
        /// </summary>
        private int retryCount;
        /// <summary>
        ///     private
        /// </summary>
        private bool optionReceiver;
        /// <summary>
        ///     private
        /// </summary>
        private string options;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConnectorMBus" /> class.
        /// </summary>
        public ConnectorMBus()
        {
            // M-Bus always starts on a serial endpoint; the defaults give 3 retries and a frame
            // timeout of 330.
            this.EndPoint = new SerialEndPoint();
            this.RetryCount = DefaultRetryCount;
            this.Timeout = DefaultTimeout;
            this.OptionReceiver = DefaultOptionReceiver;
            // Options starts empty, not null, so callers can use it as a string right away.
            this.Options = string.Empty;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConnectorMBus" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model that provides all properties' value.
        /// </param>
        public ConnectorMBus(ConnectorMBus model) : base(model)
        {
            // The base constructor has already copied EndPoint; this copies it a second time and
            // gives the same result.
            this.EndPoint = model.EndPoint.Copy() as EndPoint;
            this.RetryCount = model.RetryCount;
            this.Timeout = model.Timeout;
            this.OptionReceiver = model.OptionReceiver;
            this.Options = model.Options;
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
        ///     Gets or sets a count max of exchange with MBus network.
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
        /// <summary>
        ///     Gets or sets whether we use a option receiver or not.
        ///     If true, secondary address is 0.
        /// </summary>
        [DataMember]
        public bool OptionReceiver
        {
            get
            {
                return this.optionReceiver;
            }

            set
            {
                this.optionReceiver = value;
            }
        }
        /// <summary>
        ///     Gets of sets options sent ig log when connecttig to equipements (used to stop automatic functions)
        /// </summary>
        [DataMember]
        public string Options
        {
            get
            {
                return this.options;
            }

            set
            {
                this.options = value;
            }
        }

        public override object Copy()
        {
            return new ConnectorMBus(this);
        }
        public override object Accept(IConnectorVisitor visitor, object param)
        {
            return visitor.VisitMBusConnector(this, param);
        }
    }
}
