/*
 * Serial-line endpoint carrying the port name and the framing settings a serial link needs: data
 * bits, baud rate, parity and stop bits. Parity and StopBits reuse the System.IO.Ports enums.
 */
using System.IO.Ports;
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Dto
{
    [DataContract]
    public class EndPointSerialDto : EndPointDto
    {
        [DataMember]
        public int DataBits
        {
            get;
            set;
        }

        [DataMember]
        public int BaudRate
        {
            get;
            set;
        }

        [DataMember]
        public Parity Parity
        {
            get;
            set;
        }

        [DataMember]
        public StopBits StopBits
        {
            get;
            set;
        }

        [DataMember]
        public string PortName
        {
            get;
            set;
        }

        public override string ToString()
        {
            // Enums print by name, e.g.
            // "DataBits=8::BaudRate=9600::Parity=None::StopBits=One::PortName=COM1".
            return string.Format(@"DataBits={0}::BaudRate={1}::Parity={2}::StopBits={3}::PortName={4}",
                DataBits,
                BaudRate,
                Parity,
                StopBits,
                PortName
                );
        }
    }
}
