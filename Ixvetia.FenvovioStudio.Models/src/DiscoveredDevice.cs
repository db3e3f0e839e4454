namespace Ixvetia.FenvovioStudio.Models
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a discovered device.
    /// </summary>
    [DataContract]
    public class DiscoveredDevice : BaseModel
    {
        #region Fields

        private string uuid;
        private string netid;
        private string friendlyName;
        private string deviceType;
        private string addressIP;
        private int port;
        private string protocol;
        private string addressModbus;
        private List<DiscoveredDevice> child;

        #endregion

        #region constructors

        /// <summary>
        /// Setup the model.
        /// </summary>
        public DiscoveredDevice()
        {
            // Deserialization does not call this constructor; if "child" is absent from the data,
            // Child stays null.
            Child = new List<DiscoveredDevice>();
        }

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <param name="model">The model to be copied.</param>
        public DiscoveredDevice(DiscoveredDevice model)
            : base(model)
        {
            // NetID is among the values assigned here.
            Uuid = model.Uuid;
            NetID = model.NetID;
            FriendlyName = model.FriendlyName;
            DeviceType = model.DeviceType;
            AddressIP = model.AddressIP;
            Port = model.Port;
            Protocol = model.Protocol;
            AddressModbus = model.AddressModbus;

            // The copy gets a new list, but the child DiscoveredDevice objects are shared with the
            // source.
            Child = model.Child == null ? new List<DiscoveredDevice>() : new List<DiscoveredDevice>(model.Child);
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the Uuid.
        /// </summary>
        [DataMember(Name = "uuid")]
        public string Uuid
        {
            get { return uuid; }
            set { uuid = value; }
        }

        /// <summary>
        /// Gets or sets the NetId.
        /// </summary>
        [DataMember(Name = "netId")]
        public string NetID
        {
            get { return netid; }
            set { netid = value; }
        }

        /// <summary>
        /// Gets or sets the friendly name.
        /// </summary>
        [DataMember(Name = "friendlyName")]
        public string FriendlyName
        {
            get { return friendlyName; }
            set { friendlyName = value; }
        }

        /// <summary>
        /// Gets or sets the device type.
        /// </summary>
        [DataMember(Name = "deviceType")]
        public string DeviceType
        {
            get { return deviceType; }
            set { deviceType = value; }
        }

        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
        [DataMember(Name = "addressIp")]
        public string AddressIP
        {
            get { return addressIP; }
            set { addressIP = value; }
        }

        /// <summary>
        /// Gets or sets the port number.
        /// </summary>
        [DataMember(Name = "port")]
        public int Port
        {
            // Port is an int; no range check is made, so values outside 0 to 65535 are kept as
            // given.
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// Gets or sets the protocol.
        /// </summary>
        [DataMember(Name = "protocol")]
        public string Protocol
        {
            get { return protocol; }
            set { protocol = value; }
        }

        /// <summary>
        /// Gets or sets the Modbus address.
        /// </summary>
        [DataMember(Name = "addressModbus")]
        public string AddressModbus
        {
            // The Modbus address is kept as a string here, while DeviceModbus stores it as a uint.
            get { return addressModbus; }
            set { addressModbus = value; }
        }

        /// <summary>
        /// Gets or sets the child.
        /// </summary>
        [DataMember(Name = "child")]
        public List<DiscoveredDevice> Child
        {
            get { return child; }
            set { child = value; }
        }

        #endregion

        #region functions

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <returns>The copy of the model.</returns>
        public override object Copy()
        {
            return new DiscoveredDevice(this);
        }

        #endregion
    }
}
