using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Rennetix.DCSDataAccessLayer.Model
{
    /// <summary>
    /// Register settings for one service, read from a Config element. Most values are XML
    /// attributes, and the defaults below apply whenever an attribute is missing.
    /// </summary>
    [DataContract]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false, ElementName = "Config")]
    public class ServiceConfig
    {
        /// <summary>
        /// DeviceName is left out of the XML, so after deserialization it stays empty until code
        /// sets it.
        /// </summary>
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
        /// Communication frame name used for call.
        /// </summary>
        [DataMember(Name = "FrameName")]
        [XmlAttribute("Frame")]
        public string FrameName { get; set; } = string.Empty;

        /// <summary>
        /// Starting address of configuration on device.
        /// </summary>
        [DataMember(Name = "StartAddress")]
        [XmlAttribute("StartAddress")]
        public ushort StartAddress { get; set; } = 0;

        /// <summary>
        /// Length of configuration part on device.
        /// </summary>
        [DataMember(Name = "Length")]
        [XmlAttribute("Len")]
        public ushort Length { get; set; } = 0;

        /// <summary>
        /// Function code for read/write.
        /// </summary>
        [DataMember(Name = "FunctionCode")]
        [XmlAttribute("FunctionCode")]
        public int FunctionCode { get; set; } = 3;

        /// <summary>
        /// Frequency of reading configuration.
        /// </summary>
        [DataMember(Name = "Freq")]
        [XmlAttribute("Freq")]
        public string Freq { get; set; } = "5000";

        /// <summary>
        /// Scale of read value for physical presentation.
        /// </summary>
        [DataMember(Name = "Scale")]
        [XmlAttribute("Scale")]
        public string Scale { get; set; } = "1";

        /// <summary>
        /// Unit of configuration that is read.
        /// </summary>
        [DataMember(Name = "Unit")]
        [XmlAttribute("Unit")]
        public string Unit { get; set; } = string.Empty;

        /// <summary>
        /// Access rights to configuration, read-only/read-write.
        /// </summary>
        [DataMember(Name = "Access")]
        [XmlAttribute("Access")]
        public string Access { get; set; } = "1";

        /// <summary>
        /// Compatibility between the DAL and UL: 0 - direct compatibility, 1 - compatibility after flagging or some other direct check.
        /// </summary>
        [DataMember(Name = "Compatibility")]
        [XmlAttribute("Compatibility")]
        public string Compatibility { get; set; } = "0";

        /// <summary>
        /// Index is not serialized to XML, so a deserialized config always has Index 1; Equals also
        /// compares this value.
        /// </summary>
        [DataMember(Name = "Index")]
        [XmlIgnore]
        public int Index { get; set; } = 1;

        /// <summary>
        /// Type of service value.
        /// </summary>
        [DataMember(Name = "Type")]
        [XmlAttribute("Type")]
        public string Type { get; set; } = string.Empty;

        /// <summary>
        /// If configuration should be forcefully written or this is only standard write.
        /// </summary>
        [DataMember(Name = "Force")]
        [XmlAttribute("Force")]
        public bool Force { get; set; } = false;

        /// <summary>
        /// Encoding is a plain number with no named meaning in this model; 0 is the default.
        /// </summary>
        [DataMember(Name = "Encoding")]
        [XmlAttribute("Encoding")]
        public int Encoding { get; set; } = 0;

        /// <summary>
        /// For serialization
        /// </summary>
        public ServiceConfig() { }

        /// <summary>
        /// TypeList has no DataMember attribute, so it is written only to XML, and only if it is
        /// not null.
        /// </summary>
        [XmlArrayItem("Type", IsNullable = false)]
        public ServiceConfigType[] TypeList { get; set; }
        
        /// <summary>
        /// A config counts as null when both its device name and service name are empty, not when
        /// the reference itself is null.
        /// </summary>
        public bool IsNull()
        {
            return string.IsNullOrEmpty(DeviceName) && string.IsNullOrEmpty(ServiceName);
        }
    }

    [DataContract]
    public class ServiceConfigType
    {
        /// <summary>
        /// For serialization
        /// </summary>
        public ServiceConfigType() { }

        public ServiceConfigType(ushort serviceID, string serviceName)
        {
            ServiceID = serviceID;
            ServiceName = serviceName;
        }

        /// <summary>
        /// The attribute names come from the property names ServiceName and ServiceID.
        /// </summary>
        [XmlAttribute]
        public string ServiceName { get; set; }
        [XmlAttribute]
        public ushort ServiceID { get; set; }
    }
}
