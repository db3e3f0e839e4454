using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Framework.Extension;
using Ixvetia.RemoteReading.MQTT.Message;

namespace Ixvetia.RemoteReading.ServiceMQTT.Model
{
    /// <summary>
    /// A data point whose value is a list of values (harmonic ranks, tariffs, meters, inputs).
    /// </summary>
    [DataContract]
    public class DataPointValues : BaseDataPointValue
    {
        public DataPointValues(string id)
            : base(id)
        {
        }

        public DataPointValues(string id, DateTime at, string unit = null)
            : base(id)
        {
            At = at.ToUnixTimestamp();
            Unit = string.IsNullOrEmpty(unit) ? null : unit;
            Quality = (int)OPC_QUALITY.Good;
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public List<BaseDataPointValue> Value { get; set; }
    }
}
