using System.Runtime.Serialization;
using Rennetix.Services;

namespace Rennetix.Protocol
{
    /// <summary>
    /// Serializable description of one Modbus-read service, with defaults for fields the source
    /// leaves out.
    /// </summary>
    [DataContract]
    public class ServiceConfigurationModbusDto : ServiceConfigurationDto
    {
        /// <summary>
        /// Frame name.
        /// </summary>
        [DataMember]
        public string FrameName { get; set; } = string.Empty;

        /// <summary>
        /// Start address (StartAddress).
        /// </summary>
        [DataMember]
        public int StartAddress { get; set; } = 0;
        
        /// <summary>
        /// Length.
        /// </summary>
        [DataMember]
        public int Length { get; set; } = 0;

        /// <summary>
        /// Function code.
        /// </summary>
        [DataMember]
        public int FunctionCode { get; set; } = 3;

        /// <summary>
        /// Get or sets the caching timeout of the service.
        /// </summary>
        [DataMember]
        public int CacheTimeout { get; set; } = 5000;

        /// <summary>
        /// Unit scale.
        /// </summary>
        [DataMember]
        public double UnitScale { get; set; } = 1;
        /// <summary>
        /// The unit.
        /// </summary>
        [DataMember]
        public string Unit { get; set; } = string.Empty;

        /// <summary>
        /// Gets or set the data encoding.
        /// </summary>
        [DataMember]
        public DataEncoding DataEncoding { get; set; }

        /// <summary>
        /// Gets or set the data type.
        /// </summary>
        [DataMember]
        public DataType DataType { get; set; }

        /// <summary>
        /// Gets or sets the access of the service.
        /// </summary>
        [DataMember]
        public string Access { get; set; } = string.Empty;
    }

}
