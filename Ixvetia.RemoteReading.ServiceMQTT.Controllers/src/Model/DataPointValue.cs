using System;
using System.Runtime.Serialization;
using Ixvetia.Framework.Extension;
using Ixvetia.RemoteReading.MQTT.Message;

namespace Ixvetia.RemoteReading.ServiceMQTT.Model
{
    /// <summary>
    /// A single data point value as text. Built with a time, it is stamped with that time and
    /// starts with the good quality (192).
    /// </summary>
    [DataContract]
    public class DataPointValue : BaseDataPointValue
    {
        public DataPointValue()
        {
        }

        public DataPointValue(string id)
            : base(id)
        {
        }

        public DataPointValue(string id, DateTime at, string unit = null)
            : base(id)
        {
            At = at.ToUnixTimestamp();
            Unit = string.IsNullOrEmpty(unit) ? null : unit;
            Quality = (int)OPC_QUALITY.Good;
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Value { get; set; }

        public override string ToString()
        {
            return string.Format("{0}::Value={1}", base.ToString(), Value);
        }
    }
}
