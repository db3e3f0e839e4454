namespace Ixvetia.FenvovioStudio.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    ///     Model of a OPC Da or opc UA communication property.
    /// </summary>
    [DataContract]
    public class ConnectorOPC : Connector
    {
        /// <summary>
        ///     The default ip address to set in the GUI when we choose OPC connection.
        /// </summary>
        private const string DefaultIPAddress = "127.0.0.1";

        /// <summary>
        ///     The default ip port to set in the GUI when we choose OPC connection.
        /// </summary>
        private const int DefaultIPPort = 0;

        /// <summary>
        ///     The default value for OPC Server type.
        /// </summary>
        private const string DefaultOpcServerType = "DA";

        /// <summary>
        ///     Private OPC ProgId.
        /// </summary>
        private string progId;

        /// <summary>
        ///     Private OPC Domain.
        /// </summary>
        private string domain;

        /// <summary>
        ///     Private OPC User.
        /// </summary>
        private string user;

        /// <summary>
        ///     Private OPC Password.
        /// </summary>
        private string password;

        /// <summary>
        ///     Private OPC server type : DA or UA.
        /// </summary>
        private string opcServerType;

        /// <summary>
        ///     PRIVATE.
        /// </summary>
        private List<DeviceServiceOPC> ioServices;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConnectorOPC" /> class.
        /// </summary>
        public ConnectorOPC()
        {
            this.OPCServerType = DefaultOpcServerType;
            this.IoServices = new List<DeviceServiceOPC>();
            this.EndPoint = new IPEndPoint { Address = DefaultIPAddress, Port = DefaultIPPort };
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConnectorOPC" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model that provides all properties' value.
        /// </param>
        public ConnectorOPC(ConnectorOPC model) : base(model)
        {
            this.ProgId = model.ProgId;
            this.Domain = model.Domain;
            this.User = model.User;
            this.Password = model.Password;
            this.OPCServerType = model.OPCServerType;
            // Each service is copied, so editing an item of the copy leaves the model unchanged.
            this.IoServices = model.IoServices.Select(item => item.Copy() as DeviceServiceOPC).ToList();
            // The base constructor has already copied EndPoint; this copies it again, and the
            // source EndPoint must not be null.
            this.EndPoint = model.EndPoint.Copy() as EndPoint;
        }
        #region PROPERTIES

        /// <summary>
        ///     Gets or sets OPC Prog ID.
        /// </summary>
        [DataMember]
        public string ProgId
        {
            get
            {
                return this.progId;
            }

            set
            {
                this.progId = value;
            }
        }

        /// <summary>
        ///     Gets or sets OPC Domain.
        /// </summary>
        [DataMember]
        public string Domain
        {
            get
            {
                return this.domain;
            }

            set
            {
                this.domain = value;
            }
        }

        /// <summary>
        ///     Gets or sets OPC User.
        /// </summary>
        [DataMember]
        public string User
        {
            get
            {
                return this.user;
            }

            set
            {
                this.user = value;
            }
        }

        /// <summary>
        ///     Gets or sets OPC Password.
        /// </summary>
        [DataMember]
        public string Password
        {
            get
            {
                return this.password;
            }

            set
            {
                this.password = value;
            }
        }

        /// <summary>
        ///     Gets or sets OPC type : DA or UA.
        /// </summary>
        [DataMember]
        public string OPCServerType
        {
            get
            {
                return this.opcServerType;
            }

            set
            {
                this.opcServerType = value;
            }
        }

        /// <summary>
        ///     Gets or sets opcValuesMapping.
        /// </summary>
        [DataMember]
        public List<DeviceServiceOPC> IoServices
        {
            get
            {
                return this.ioServices;
            }

            // The setter is internal, so code outside this assembly can change the list's contents
            // but cannot replace the list.
            internal set
            {
                this.ioServices = value;
            }
        }

        #endregion
        public override object Copy()
        {
            return new ConnectorOPC(this);
        }

        /// <summary>
        /// Dispatches to the visitor's OPC method, which is the double-dispatch step.
        /// </summary>
        public override object Accept(IConnectorVisitor visitor, object param)
        {
            return visitor.VisitOpcConnector(this, param);
        }
    }
}
