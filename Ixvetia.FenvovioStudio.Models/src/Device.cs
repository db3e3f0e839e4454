namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    ///     Model of a equipment command property.
    /// </summary>
    [DataContract]
    public abstract class Device : BaseModel
    {
        /// <summary>
        ///     To unselect, the netID must be empty.
        /// </summary>
        private const string DefaultNetID = "";

        /// <summary>
        ///     Equipment netId.
        /// </summary>
        private string netID;

        /// <summary>
        ///     Equipment localization.
        /// </summary>
        private string localization;

        /// <summary>
        ///     Connector identifier label.
        /// </summary>
        private string idConnector;

        /// <summary>
        ///     Gateway type equipment connector label.
        /// </summary>
        private string idConnectorGateway;

        /// <summary>
        ///     Connector end point.
        /// </summary>
        private EndPoint endPoint;

        /// <summary>
        ///     Init <see cref="Device" /> instance.
        /// </summary>
        protected Device()
        {
            // An empty NetID means the device is unselected, and the strings start empty rather
            // than null.
            this.NetID = DefaultNetID;
            this.Localization = string.Empty;
            this.IdConnector = string.Empty;
            this.IdConnectorGateway = string.Empty;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Device" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model that provides all properties' value.
        /// </param>
        protected Device(Device model)
            : base(model)
        {
            this.NetID = model.NetID;
            this.Localization = model.Localization;
            this.IdConnector = model.IdConnector;
            this.IdConnectorGateway = model.IdConnectorGateway;
            // EndPoint may be null on a device, unlike on connectors, so it is copied only when
            // present.
            if (model.EndPoint != null)
            {
                this.EndPoint = model.EndPoint.Copy() as EndPoint;
            }
        }

        #region PROPERTIES

        /// <summary>
        ///     Gets or sets NetId.
        /// </summary>
        [DataMember]
        public string NetID
        {
            get
            {
                return this.netID;
            }

            set
            {
                this.netID = value;
            }
        }

        /// <summary>
        ///     Gets or sets localization.
        /// </summary>
        [DataMember]
        public string Localization
        {
            get
            {
                return this.localization;
            }

            set
            {
                this.localization = value;
            }
        }

        /// <summary>
        ///     Gets or sets identifier connector value.
        /// </summary>
        [DataMember]
        public string IdConnector
        {
            get
            {
                return this.idConnector;
            }

            set
            {
                this.idConnector = value;
            }
        }

        /// <summary>
        ///     Gets or sets identifier connector value for gateway.
        /// </summary>
        [DataMember]
        public string IdConnectorGateway
        {
            get
            {
                return this.idConnectorGateway;
            }

            set
            {
                this.idConnectorGateway = value;
            }
        }

        /// <summary>
        ///     Gets or sets server's endpoint.
        /// </summary>
        [DataMember]
        public EndPoint EndPoint
        {
            get
            {
                return this.endPoint;
            }

            set
            {
                this.endPoint = value;
            }
        }

        #endregion
        /// <summary>
        /// The base implementation returns null; DeviceDcs overrides it.
        /// </summary>
        public virtual object Accept(IDeviceVisitor visitor, object param = null)
        {
            return null;
        }
    }
}
