/*
 * Full configuration of one data point in data contract form, turned into a Variable by
 * DataMapper.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.DataLogger.ServiceMQTT.Model
{
    [DataContract]
    public class DataPointConfiguration : DataPointIdentity
    {
        public DataPointConfiguration()
        {
        }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int Fluid { get; set; }

        [DataMember]
        public int Use { get; set; }

        [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// Copied as is into the provider's UnitMultiplier.
        /// </summary>
        [DataMember]
        public double UnitScale { get; set; }

        [DataMember]
        public string Localization { get; set; }

        [DataMember]
        public bool Disconnected { get; set; }

        /// <summary>
        /// Only the DataLogger entry is read, for its polling period.
        /// </summary>
        [DataMember]
        public List<RecipiantConfiguration> Recipiants { get; set; }

        /// <summary>
        /// Optional; when present, DataMapper builds a Modbus generic provider from it.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public ModbusDataConfiguration SpecificProtocolConfiguration { get; set; }
    }
}
