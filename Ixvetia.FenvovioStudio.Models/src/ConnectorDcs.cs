namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    ///     Model of a Delta Plus or Emdpack communication property.
    /// </summary>
    [DataContract]
    public class ConnectorDcs : Connector
    {
        /// <summary>
        ///     The default ip address to set in the GUI when we choose Delta Plus connection.
        /// </summary>
        public const string DefaultIPAddress = "127.0.0.1";

        /// <summary>
        ///     The default ip port to set in the GUI when we choose Delta Plus connection.
        /// </summary>
        public const int DefaultIPPort = 26550;

        /// <summary>
        ///     Model of a Delta Plus or Emdpack communication property.
        /// </summary>
        public ConnectorDcs()
        {
            // A new DCS connector points at the local machine on port 26550 until the user changes
            // it.
            this.EndPoint = new IPEndPoint { Address = DefaultIPAddress, Port = DefaultIPPort };
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConnectorDcs" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model that provides all properties' value.
        /// </param>
        public ConnectorDcs(ConnectorDcs model) : base(model)
        {
        }

        /// <summary>
        /// Returns a separate instance whose endpoints are copied, not shared.
        /// </summary>
        public override object Copy()
        {
            return new ConnectorDcs(this);
        }
        public override object Accept(IConnectorVisitor visitor, object param)
        {
            return visitor.VisitDcsConnector(this, param);
        }
    }
}
