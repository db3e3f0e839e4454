/*
 * Request naming a device and the services to check on it. It defines no Accept or ToString, so
 * both come from RequestMessage.
 */
namespace Ixvetia.RemoteReading.Message
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Ixvetia.RemoteReading.Dto;

    [DataContract]
    public class RequestCheckServices : RequestMessage
    {
        public RequestCheckServices()
        {
            this.Services = new List<string>();
        }

        public RequestCheckServices(ClientDto client)
           : base(client)
        {
            // As in the parameterless constructor, Services starts as an empty list. With
            // EmitDefaultValue false, a null list is left out of the serialized form.
            this.Services = new List<string>();
        }

        [DataMember]
        public string DeviceID { get; set; }

        /// <summary>
        /// Gets or sets the service name
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public IList<string> Services { get; set; }
    }
}
