/*
 * Trigger data contract that fires repeatedly at a fixed interval, given at construction.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Dto
{
    [DataContract]
    public class TriggerCyclicDto : TriggerDto
    {
        /// <summary>
        /// Zero or negative intervals are stored as given, with no check.
        /// </summary>
        public TriggerCyclicDto(TimeSpan interval)
        {
            Interval = interval;
        }

        [DataMember]
        public TimeSpan Interval
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format(@"{0}::Interval={1}",
                base.ToString(),
                Interval
                );
        }
    }
}
