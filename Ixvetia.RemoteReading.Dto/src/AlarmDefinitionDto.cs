/*
 * Pairs an action configuration name with the list of services an alarm covers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class AlarmDefinitionDto : BaseDto
    {
        public AlarmDefinitionDto()
        {
            Services = new List<ServiceDto>();
        }

        [DataMember]
        public string ActionConfigName { get; set; }

        [DataMember]
        public List<ServiceDto> Services { get; set; }

        public override string ToString()
        {
            // Services can be null after deserialization, because the constructor that creates the
            // list is skipped. Null and empty lists both print as "Services=[]", and two services
            // print as "[a;b]" from their own ToString.
            return string.Format("{0}::ActionConfigName={1}::Services=[{2}]",
                base.ToString(), ActionConfigName,
                Services == null ? (string)null : string.Join(";", Services.Select(s => s.ToString()))
                );
        }

    }
}
