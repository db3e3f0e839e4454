/*
 * Describes a serial-line endpoint by the settings needed to open a port. Parity and StopBits
 * reuse the System.IO.Ports enums, so their values are that library's members.
 */
using System.IO.Ports;
using System.Runtime.Serialization;
using System;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class EndPointSerialDto : EndPointDto
    {
        public EndPointSerialDto()
        {
        }

        [DataMember]
        public int DataBits { get; set; }
        [DataMember]
        public int BaudRate { get; set; }
        [DataMember]
        public Parity Parity { get; set; }
        [DataMember]
        public StopBits StopBits { get; set; }
        [DataMember]
        public string PortName { get; set; }

        public override string ToString()
        {
            // Enum fields print by member name, so a port might appear as
            // Parity=None::StopBits=One.
            return String.Format("DataBits={0}::BaudRate={1}::Parity={2}::StopBits={3}::PortName={4}", this.DataBits, this.BaudRate, this.Parity, this.StopBits, this.PortName);
        }
    }
}
