using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.ServiceMQTT.Model
{
    /// <summary>
    /// What a data point value sent over MQTT carries besides its value: the data point id, its
    /// OPC quality, unit, scale, time (Unix timestamp) and, for indexed data points, the index.
    /// </summary>
    [DataContract]
    public abstract class BaseDataPointValue
    {
        protected BaseDataPointValue()
        {
        }

        protected BaseDataPointValue(string id)
        {
            Id = id;
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int? Index { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int? Quality { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Unit { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public double? Scale { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public long? At { get; set; }

        public override string ToString()
        {
            return string.Format("Id={0}::Index={1}::Quality={2}::Unit={3}::At={4}", Id, Index, Quality, Unit, At);
        }
    }
}
