/*
 * Holds a protection alarm's service name, service id, instance index, threshold and delays as a
 * data contract. Unlike the analog alarm data, it has no instance type, hysteresis or min-max
 * members.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CProtectionAlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// Leaves every member at its default: ServiceName is null and the numbers are 0.
        /// </summary>
        public CProtectionAlarmSpecificData()
        { }

        /// <summary>
        /// Neither constructor sets Threshold, so it stays 0 unless assigned. The delays are kept
        /// as given.
        /// </summary>
        public CProtectionAlarmSpecificData(string serviceName, int serviceId, int instanceIndex, double startupDelay, double dropoutDelay)
        {
            ServiceName = serviceName;
            ServiceId = serviceId;
            InstanceIndex = instanceIndex;
            StartupDelay = startupDelay;
            DropoutDelay = dropoutDelay;
        }

        [DataMember]
        public string ServiceName { get; set; }

        [DataMember]
        public int ServiceId { get; set; }

        [DataMember]
        public int InstanceIndex { get; set; }

        /// <summary>
        /// Threshold is a long, as in the analog alarm data, and is still written to JSON when left
        /// at 0.
        /// </summary>
        [DataMember]
        public long Threshold { get; set; }

        [DataMember]
        public double StartupDelay { get; set; }

        [DataMember]
        public double DropoutDelay { get; set; }
    }
}
