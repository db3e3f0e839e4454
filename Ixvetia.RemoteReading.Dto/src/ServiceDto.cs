/*
 * Describes a device service through text fields, all serialized as strings.
 * ModbusGenericServiceDto builds on this type. ToString joins the fields with :: separators for
 * log output.
 */
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ServiceDto : BaseDto
    {
        public ServiceDto()
        {
        }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string Nature { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DefaultUnit { get; set; }

        public override string ToString()
        {
            // The Modbus fields of a subclass are not in this text, since it is not overridden
            // there.
            return string.Format("Name={0}::Category={1}::Nature={2}::Type={3}::Description={4}::DefaultUnit={5}", this.Name, this.Category, this.Nature, this.Type, this.Description, this.DefaultUnit);
        }
    }
}
