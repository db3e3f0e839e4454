using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Rennetix.DCSDataAccessLayer.Model
{
    /// <summary>
    /// Identifies a service by device name and service name; in XML only the name is written, as an
    /// attribute.
    /// </summary>
    [DataContract]
    public class ServiceIdentifier
    {
        [DataMember(Name = "DeviceName")]
        [XmlIgnore]
        public virtual string DeviceName { get; set; } = string.Empty;

        /// <summary>
        /// Name assigned to the service.
        /// </summary>
        [DataMember(Name = "Name")]
        [XmlAttribute("Name")]
        public virtual string ServiceName { get; set; } = string.Empty;

        /// <summary>
        /// For serialization
        /// </summary>
        public ServiceIdentifier() { }


        /// <summary>
        /// Constructor used for creating identifier - device name and service name parameters
        /// </summary>
        public ServiceIdentifier(string deviceName, string serviceName)
        {
            DeviceName = deviceName;
            ServiceName = serviceName;
        }
    }
}
