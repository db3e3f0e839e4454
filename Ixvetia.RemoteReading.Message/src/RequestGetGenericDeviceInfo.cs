namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;
    using Rennetix.Services;
    using Ixvetia.RemoteReading.Dto;

    /// <summary>
    /// Class for define the request for get generic device info.
    /// </summary>
    [DataContract]
    public class RequestGetGenericDeviceInfo : RequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the RequestGetGenericDeviceInfo class.
        /// </summary>
        public RequestGetGenericDeviceInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the RequestGetGenericDeviceInfo class. 
        /// </summary>   
        public RequestGetGenericDeviceInfo(ClientDto client)
            : this(client, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the RequestGetGenericDeviceInfo class.
        /// </summary>
        /// <param name="client">The client</param>        
        /// <param name="deviceType">The device type</param>
        public RequestGetGenericDeviceInfo(ClientDto client, string deviceType)
            : base(client)
        {
            // DeviceProtocolType is not set by any constructor and stays null unless it is
            // assigned.
            this.DeviceType = deviceType;
        }
        /// <summary>
        /// Gets or sets the DeviceType.
        /// </summary>
        [DataMember]
        public string DeviceType { get; set; }
       
        /// <summary>
        /// Optional protocol filter. It is serialized even when null.
        /// </summary>
        [DataMember]
        public string DeviceProtocolType { get; set; }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>The string which contains the device type and protocol type.</returns>
        public override string ToString()
        {
            // Null values format as empty text, so the output reads for example
            // "...::DeviceType=X::DeviceProtocolType=".
            return string.Format("{0}::DeviceType={1}::DeviceProtocolType={2}",
                base.ToString(),
                this.DeviceType,
                this.DeviceProtocolType);
        }

        /// <summary>
        /// The visitor must implement IDeviceManagementRequestVisitor, or this cast throws.
        /// </summary>
        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceManagementRequestVisitor)visitor).VisitRequestGetGenericDeviceInfo(this, param);
        }
    }
}
