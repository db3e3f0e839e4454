/*
 * Data contract pairing one trigger with the action it starts.
 */
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Dto
{
    [DataContract]
    public class TaskDto
    {
        [DataMember]
        public TriggerDto Trigger
        {
            get;
            set;
        }

        [DataMember]
        public ActionDto Action
        {
            get;
            set;
        }

        public override string ToString()
        {
            // Null members print as "[]", e.g.
            // "Trigger=[]::Action=[ActionDeviceDto::DeviceID=D1]".
            return string.Format(@"Trigger=[{0}]::Action=[{1}]",
                Trigger,
                Action
                );
        }
    }
}
