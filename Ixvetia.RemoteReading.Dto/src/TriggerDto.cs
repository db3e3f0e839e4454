/*
 * Defines a serializable trigger base whose text is its runtime type name, and a cyclic trigger
 * that carries an interval.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class TriggerDto : BaseDto
    {
        public override string ToString()
        {
            // GetType returns the most derived type, so a TriggerCyclicDto prints
            // TriggerCyclicDto.
            return string.Format("{0}", GetType().Name);
        }

        public TriggerDto()
        {
        }
    }

    [DataContract]
    public class TriggerCyclicDto : TriggerDto
    {
        public TriggerCyclicDto()
        {
        }

        public TriggerCyclicDto(TimeSpan interval)
        {
            this.Interval = interval;
        }

        /// <summary>
        /// The double is read as milliseconds. For example, 1500 becomes 00:00:01.5000000 and 0
        /// becomes TimeSpan.Zero.
        /// </summary>
        public TriggerCyclicDto(double interval) : this(TimeSpan.FromMilliseconds(interval))
        {
        }

        [DataMember]
        public TimeSpan Interval { get; set; }

        public override string ToString()
        {
            return string.Format("{0}::Interval={1}", base.ToString(), this.Interval);
        }
    }
}
