namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    /// <summary>
    /// Class for to get the service definitions.
    /// </summary>
    [DataContract]
    public class RequestGetServiceDefinitions : RequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the RequestGetServiceDefinitions class.
        /// </summary>
        public RequestGetServiceDefinitions()
        {
        }

        /// <summary>
        /// Initializes a new instance of the RequestGetServiceDefinitions class. 
        /// </summary>     
        public RequestGetServiceDefinitions(ClientDto client)
            : this(client, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the RequestGetServiceDefinitions class.
        /// </summary>
        /// <param name="client">the client</param>        
        /// <param name="deviceType">The device type</param>
        /// <param name="deviceProtocolType">The device protocol type</param>
        public RequestGetServiceDefinitions(ClientDto client, string    deviceType, string deviceProtocolType)
            : base(client)
        {
            // The short constructors pass string.Empty for both values, not null.
            this.DeviceType = deviceType;
            // This is a protocol name held as text, unlike the DeviceProtocolType enum used by
            // RequestGetNewDevice.
            this.DeviceProtocolType = deviceProtocolType;
        }

        /// <summary>
        /// Gets or sets the DeviceType. Specified the device type.
        /// </summary>
        [DataMember]
        public string DeviceType { get; set; }
       /// <summary>
       /// Gets or sets the DeviceProtocolType. Specified the device protocol type.
       /// </summary>
     
        [DataMember]
        public string DeviceProtocolType { get; set; }
        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The string which contains the device type and protocol type.</returns>
        public override string ToString()
        {
            // Both values are printed as they are; null values format as empty text.
            return string.Format("{0}::DeviceType={1}::DeviceProtocolType={2}", base.ToString(), this.DeviceType,this.DeviceProtocolType);
        }
        /// <summary>
        /// The visitor must implement IDeviceManagementRequestVisitor, or this cast throws.
        /// </summary>
        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestGetServiceDefinitions(this, param);
        }
    }
}
