/*
 * Data contract base holding only a data point's identifier string.
 */
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    [DataContract]
    public class DataPointIdentifier
    {
        [DataMember]
        public string DataPointId { get; set; }
    }
}
