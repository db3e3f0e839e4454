namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Rennetix.Services;
    using Ixvetia.RemoteReading.Dto;

    /// <summary>
    /// Class for the request of get device configuration description
    /// </summary>
    [DataContract]
    public class RequestGetDeviceCfgDescription : RequestMessage
    {
        /// <summary>
        /// Parameterless constructor used by serialization. It leaves DeviceType null, whereas the
        /// client constructor sets it to string.Empty.
        /// </summary>
        public RequestGetDeviceCfgDescription()
        {
        }

        /// <summary>
        /// Initializes a new instance of the RequestGetDeviceCfgDescription class            
        /// </summary>     
        public RequestGetDeviceCfgDescription(ClientDto client)
            : this(client, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the RequestGetDeviceCfgDescription class
        /// </summary>
        /// <param name="client">The client</param>        
        /// <param name="deviceType">The device type</param>
        public RequestGetDeviceCfgDescription(ClientDto client, string deviceType)
            : base(client)
        {
            // DeviceProtocolType is not set here and stays null unless it is assigned separately.
            this.DeviceType = deviceType;
        }

        /// <summary>
        /// Gets or sets the DeviceType
        /// </summary>
        [DataMember]
        public string DeviceType { get; set; }
        /// <summary>
        /// Gets or sets the DeviceProtocolType. Secify the device protocol type.
        /// </summary>       
        [DataMember]
        public string DeviceProtocolType { get; set; }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The string which contains the device type.</returns>
        public override string ToString()
        {
            // Only DeviceType is logged; DeviceProtocolType is left out of the text.
            return string.Format("{0}::DeviceType={1}",
                base.ToString(),
               this.DeviceType);
        }
        /// <summary>
        /// The visitor must implement IDeviceManagementRequestVisitor, or this cast throws.
        /// </summary>
        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestGetDeviceCfgDescription(this, param);
        }
    }
}
