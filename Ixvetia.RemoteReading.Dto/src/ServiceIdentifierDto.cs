/*
 * Identifies a service by a numeric Id and a type string, printed as "Id=...::Type=...".
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ServiceIdentifierDto : BaseDto
    {
        public ServiceIdentifierDto()
        { }

        public ServiceIdentifierDto(int id, string type)
        {
            Id = id;
            Type = type;
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Type { get; set; }

        public override string ToString()
        {
            return string.Format("Id={0}::Type={1}", Id, Type);
        }
    }
}
