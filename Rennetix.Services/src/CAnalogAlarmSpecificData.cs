/*
 * Holds the settings of one analog alarm as a data contract, on top of whatever
 * CSpecificDataLogBase carries. The nine-argument constructor copies each argument to its property
 * with no checks or conversion, and the parameterless one leaves every member at its default. Each
 * member is a DataMember with no explicit name, so its JSON field name is the property name, and
 * renaming a property changes the wire format.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CAnalogAlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// Deserialized delays are stored as received.
        /// </summary>
        public CAnalogAlarmSpecificData()
        { }

        /// <summary>
        /// Parameter order differs from property order: the three doubles (startup delay, dropout
        /// delay, hysteresis) come before the two longs (threshold, min-max), so positional callers
        /// must follow this list.
        /// </summary>
        public CAnalogAlarmSpecificData(
            string serviceName
            , int serviceId
            , int instanceIndex
            , int instanceType
            , double startupDelay
            , double dropoutDelay
            , double hysteresis
            , long threshold
            , long minMax)
        {
            ServiceName = serviceName;
            ServiceId = serviceId;
            InstanceIndex = instanceIndex;
            InstanceType = instanceType;
            StartupDelay = startupDelay;
            DropoutDelay = dropoutDelay;
            Hysteresis = hysteresis;
            Threshold = threshold;
            MinMax = minMax;
        }

        [DataMember]
        public string ServiceName { get; set; }

        [DataMember]
        public int ServiceId { get; set; }

        [DataMember]
        public int InstanceIndex { get; set; }

        [DataMember]
        public int InstanceType { get; set; }

        [DataMember]
        public long Threshold { get; set; }

        [DataMember]
        public double Hysteresis { get; set; }

        [DataMember]
        public double StartupDelay { get; set; }

        [DataMember]
        public double DropoutDelay { get; set; }

        [DataMember]
        public long MinMax { get; set; }
    }
}
