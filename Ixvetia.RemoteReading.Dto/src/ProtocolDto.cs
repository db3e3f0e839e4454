/*
 * Provides a serializable base for protocol settings and a Modbus variant that holds only a slave
 * address.
 */
using System.Runtime.Serialization;
using System;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ProtocolDto : BaseDto
    {
        public ProtocolDto()
        {
        }
    }

    [DataContract]
    public class ProtocolModbusDto : ProtocolDto
    {
        public ProtocolModbusDto()
        {
        }

        /// <summary>
        /// Stored as a byte, so the address ranges from 0 to 255.
        /// </summary>
        [DataMember]
        public byte SlaveAddress { get; set; }

        public override string ToString()
        {
            return String.Format("SlaveAddress={0}", this.SlaveAddress);
        }
    }
}
