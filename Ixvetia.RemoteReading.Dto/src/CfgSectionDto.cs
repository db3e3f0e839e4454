/*
 * Carries a configuration section's name and service type; its text form is "Name=...::Type=..."
 * with no base prefix.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    public class CfgSectionDto : BaseDto
    {
        public CfgSectionDto()
        { }

        [DataMember]
        public string Name
        { get; set; }

        [DataMember]
        public string ServiceType
        { get; set; }

        public override string ToString()
        {
            return string.Format("Name={0}::Type={1}", Name, ServiceType);
        }

    }
}
