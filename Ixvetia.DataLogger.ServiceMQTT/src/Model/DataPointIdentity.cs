/*
 * Adds the name, type, measuring point index and owning device of a data point to its identifier.
 */
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    [DataContract]
    public class DataPointIdentity : DataPointIdentifier
    {
        [DataMember]
        public string DataPointName { get; set; }
        [DataMember]
        public DataPointType DataPointType { get; set; }
        /// <summary>
        /// DataMapper uses it as Load, and as Index when the service name yields none.
        /// </summary>
        [DataMember]
        public int MeasuringPointIndex { get; set; }
        [DataMember]
        public string MeasuringPointType { get; set; }
        [DataMember]
        public string DeviceId { get; set; }

        public DataPointIdentity()
        {
        }
    }
}
