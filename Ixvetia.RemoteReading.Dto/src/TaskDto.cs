/*
 * Pairs a trigger with an action as one serializable task. ToString puts each part's own text in
 * brackets, for example Trigger=[TriggerCyclicDto::Interval=00:00:05].
 */
using System.Runtime.Serialization;
using System;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class TaskDto : BaseDto
    {
        public TaskDto()
        {
        }

        [DataMember]
        public TriggerDto Trigger { get; set; }
        [DataMember]
        public ActionDto Action { get; set; }

        public override string ToString()
        {
            return String.Format("Trigger=[{0}]::Action=[{1}]", this.Trigger, this.Action);
        }
    }
}
