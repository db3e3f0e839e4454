namespace Ixvetia.FenvovioStudio.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    ///     Communication's property definition used by <see cref="DeviceVersion" />.
    /// </summary>
    [DataContract]
    public abstract class Connector : BaseModel
    {
        /// <summary>
        ///     Gateway's serial end points, set during a RTU connection.
        /// </summary>
        private List<SerialEndPoint> gatewaySerialEndpoints;

        /// <summary>
        ///     Gateway's ip end points, set during a RTU connection.
        /// </summary>
        private List<IPEndPoint> gatewayIpEndpoints;

        /// <summary>
        ///     Server's end point, set during a RTU connection.
        /// </summary>
        private EndPoint endPoint;

        /// <summary>
        ///     Init <see cref="Connector" /> instance.
        /// </summary>
        protected Connector()
        {
            // Both gateway lists start empty so the copy constructor and callers can enumerate
            // them without a null check.
            GatewaySerialEndpoints = new List<SerialEndPoint>();
            GatewayIPEndpoints = new List<IPEndPoint>();
        }

        /// <summary>
        ///     Init <see cref="Connector" /> instance from another <see cref="Connector" /> instance.
        /// </summary>
        /// <param name="model">
        ///     The <see cref="Connector" /> to copy properties.
        /// </param>
        protected Connector(Connector model)
            : base(model)
        {
            // Each endpoint is copied one by one so the new connector shares no endpoint objects
            // with the source; OfType drops any copy that is not of the list's element type.
            GatewaySerialEndpoints =
                model.GatewaySerialEndpoints.Select(item => item.Copy()).OfType<SerialEndPoint>().ToList();
            GatewayIPEndpoints = model.GatewayIPEndpoints.Select(item => item.Copy()).OfType<IPEndPoint>().ToList();
            // The source EndPoint must not be null here, or this line throws.
            EndPoint = model.EndPoint.Copy() as EndPoint;
        }
        #region PROPERTIES

        /// <summary>
        ///     Gets or sets gateway's serial endpoints, set during a RTU connection.
        /// </summary>
        [DataMember]
        public List<SerialEndPoint> GatewaySerialEndpoints
        {
            get
            {
                return this.gatewaySerialEndpoints;
            }

            set
            {
                this.gatewaySerialEndpoints = value;
            }
        }

        /// <summary>
        ///     Gets or sets a list of ip endpoints, set during a RTU connection.
        /// </summary>
        [DataMember]
        public List<IPEndPoint> GatewayIPEndpoints
        {
            get
            {
                return this.gatewayIpEndpoints;
            }

            set
            {
                this.gatewayIpEndpoints = value;
            }
        }

        /// <summary>
        ///     Gets or sets server's endpoint, set during a RTU connection.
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
        /// The base implementation ignores the visitor and returns null; each concrete connector
        /// overrides it to dispatch to its own visitor method.
        /// </summary>
        public virtual object Accept(IConnectorVisitor visitor, object param = null)
        {
            return null;
        }
    }
}
