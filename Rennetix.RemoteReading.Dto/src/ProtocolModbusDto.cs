/*
 * Modbus protocol settings holding the slave address of the device.
 */
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Dto
{
    [DataContract]
    public class ProtocolModbusDto : ProtocolDto
    {
        /// <summary>
        /// Stored as a byte, so only 0 to 255 fit.
        /// </summary>
        [DataMember]
        public byte SlaveAddress
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format("SlaveAddress={0}", SlaveAddress);
        }
    }
}
