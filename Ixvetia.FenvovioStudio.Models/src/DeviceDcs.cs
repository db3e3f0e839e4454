namespace Ixvetia.FenvovioStudio.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    ///     Model of an equipment communication property.
    /// </summary>
    [DataContract]
    public class DeviceDcs : Device
    {
        #region DEFAULT_VALUES

        /// <summary>
        ///     Default status of the communication with the equipment.
        /// </summary>
        private const bool DefaultDisconnected = false;

        /// <summary>
        ///     By default, the overflow impulse is equal at 99999999
        /// </summary>
        private const int DefaultOverflowImpulse = 99999999;

        /// <summary>
        ///     By default, the overflow energy is equal at 99999999
        /// </summary>
        private const int DefaultOverflowNrj = 99999999;

        /// <summary>
        ///     By default, the JBUS address is equal at 1
        /// </summary>
        private const int DefaultJBUSAddress = 1;

        #endregion

        #region "CheckForNull separation of model and ATI"        
        /// <summary>
        /// Is this equipment automatically discovered ?
        /// </summary>
        private bool isAutoDiscovered;

        /// <summary>
        /// Indicates if this device is a gateway
        /// </summary>
        private bool isGateway;
        #endregion

        /// <summary>
        ///     private
        /// </summary>
        private DeviceProtocolType protocolType;

        /// <summary>
        ///     private
        /// </summary>
        private bool disconnected;

        /// <summary>
        ///     Saved value for overflow of energy
        /// </summary>
        private int overflowNrj;

        /// <summary>
        ///     Saved value for overflow of impulse
        /// </summary>
        private int overflowImpulse;

        /// <summary>
        ///     Saved value for used JBUS address
        /// </summary>
        private int jBUSAddress;

        /// <summary>
        ///     This is device type id (useful for ATI)
        /// </summary>
        private string deviceType;

        /// <summary>
        ///     This is device type label (useful for IC)
        /// </summary>
        private string deviceTypeName;

        /// <summary>
        ///     Retain the list of profiles of the equipment.
        /// </summary>
        private List<string> profilsId;

        /// <summary>
        ///     Timetable list for energy periodic.
        /// </summary>
        private List<DeviceLoad> loads;

        /// <summary>
        ///     This is equipment protocol (useful for ATI)
        /// </summary>
        private Protocol protocol;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeviceDcs" /> class.
        /// </summary>
        public DeviceDcs()
        {
            // The defaults are connected, overflow values of 99999999 for impulse and energy, and
            // JBUS address 1.
            this.Disconnected = DefaultDisconnected;
            this.OverflowImpulse = DefaultOverflowImpulse;
            this.OverflowNrj = DefaultOverflowNrj;
            this.JBUSAddress = DefaultJBUSAddress;
            this.ProfilsId = new List<string>();
            this.Loads = new List<DeviceLoad>();
            this.IsAutoDiscovered = false;
            this.IsGateway = false;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DeviceDcs" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model that provides all properties' value.
        /// </param>
        public DeviceDcs(DeviceDcs model) : base(model)
        {
            // This repeats what the base copy already did and gives the same result.
            this.Localization = model.Localization;
            this.Disconnected = model.Disconnected;
            this.OverflowImpulse = model.OverflowImpulse;
            this.OverflowNrj = model.OverflowNrj;
            this.JBUSAddress = model.JBUSAddress;
            // Protocol is not copied, so the copy's Protocol is left null.
            this.ProtocolType = model.ProtocolType;
            this.DeviceType = model.DeviceType;
            this.DeviceTypeName = model.DeviceTypeName;
            // A new list of the same strings; strings are immutable, so nothing is shared that can
            // change.
            this.ProfilsId = new List<string>(model.ProfilsId);
            // Each load is copied on its own, and an item whose Copy is not a DeviceLoad becomes
            // null in the list.
            this.Loads = new List<DeviceLoad>(model.Loads.Select(item => item.Copy() as DeviceLoad));
            this.IsAutoDiscovered = model.IsAutoDiscovered;
            this.IsGateway = model.IsGateway;
        }
        #region PROPERTIES
        /// <summary>
        ///     Gets or sets if this equipment is an automatically discovered ?
        /// </summary>
        [DataMember]
        public bool IsAutoDiscovered
        {
            get
            {
                return this.isAutoDiscovered;
            }

            set
            {
                this.isAutoDiscovered = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this device is a gateway.
        /// </summary>
        [DataMember]
        public bool IsGateway
        {
            get
            {
                return this.isGateway;
            }

            set
            {
                this.isGateway = value;
            }
        }

        /// <summary>
        ///     Gets or sets the easy or old protocol type.
        /// </summary>
        [DataMember]
        public DeviceProtocolType ProtocolType
        {
            get
            {
                return this.protocolType;
            }

            set
            {
                this.protocolType = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the communication is established with equipment or not.
        /// </summary>
        [DataMember]
        public bool Disconnected
        {
            get
            {
                return this.disconnected;
            }

            set
            {
                this.disconnected = value;
            }
        }

        /// <summary>
        ///     Gets the current save overflow energy value.
        /// </summary>
        [DataMember]
        public int OverflowNrj
        {
            get
            {
                return this.overflowNrj;
            }

            set
            {
                this.overflowNrj = value;
            }
        }

        /// <summary>
        ///     Gets the current saved overflow impulse value.
        /// </summary>
        [DataMember]
        public int OverflowImpulse
        {
            get
            {
                return this.overflowImpulse;
            }

            set
            {
                this.overflowImpulse = value;
            }
        }

        /// <summary>
        ///     Gets the current saved JBUS address.
        /// </summary>
        [DataMember]
        public int JBUSAddress
        {
            get
            {
                return this.jBUSAddress;
            }

            set
            {
                this.jBUSAddress = value;
            }
        }

        /// <summary>
        ///     Gets the device type id.
        /// </summary>
        [DataMember]
        public string DeviceType
        {
            get
            {
                return this.deviceType;
            }

            set
            {
                this.deviceType = value;
            }
        }

        /// <summary>
        ///     Gets the device type name.
        /// </summary>
        [DataMember]
        public string DeviceTypeName
        {
            get
            {
                return this.deviceTypeName;
            }

            set
            {
                this.deviceTypeName = value;
            }
        }

        /// <summary>
        ///     Gets or sets profiles ID for ADP.
        /// </summary>
        [DataMember]
        public List<string> ProfilsId
        {
            get
            {
                return this.profilsId;
            }

            set
            {
                this.profilsId = value;
            }
        }

        /// <summary>
        ///     Gets or sets the list of used <see cref="DeviceLoad" />.
        /// </summary>
        [DataMember]
        public List<DeviceLoad> Loads
        {
            get
            {
                return this.loads;
            }

            set
            {
                this.loads = value;
            }
        }

        /// <summary>
        ///     Gets or sets the Protocol (value recovered from dictionary files)
        /// </summary>
        [DataMember]
        public Protocol Protocol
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
        #endregion

        #region "CheckForNull separation of model and ATI" 
        /// <summary>
        ///     The callback execute after deserializing of the object.
        /// </summary>
        /// <param name="context">
        ///     The context of the serialization.
        /// </param>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // Data that lacks these lists deserializes them as null; here they are replaced by
            // empty lists so later code can enumerate them.
            if (ProfilsId == null)
            {
                ProfilsId = new List<string>();
            }

            if (Loads == null)
            {
                Loads = new List<DeviceLoad>();
            }
        }

        /// <summary>
        /// Repeats the null repair after serializing so the object stays usable.
        /// </summary>
        [OnSerialized]
        internal void OnSerialized(StreamingContext context)
        {
            this.OnDeserialized(context);
        }

        #endregion
        /// <summary>
        /// Returns a separate instance; Protocol is not carried over to the copy.
        /// </summary>
        public override object Copy()
        {
            return new DeviceDcs(this);
        }
        public override object Accept(IDeviceVisitor visitor, object param = null)
        {
            return visitor.VisitDcsDevice(this, param);
        }
    }
}
