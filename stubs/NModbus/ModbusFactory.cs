// Stand-in for the NModbus library: builds a Modbus master over a TCP client (MBAP framing)
// or over a stream resource (RTU framing with CRC16), as the Modbus drivers call it.
using System.Net.Sockets;
using NModbus.IO;

namespace NModbus
{
    public class ModbusFactory
    {
        public IModbusMaster CreateMaster(TcpClient client) => new ModbusMaster(new TcpClientAdapter(client), false);

        public IModbusMaster CreateRtuMaster(IStreamResource streamResource) => new ModbusMaster(streamResource, true);
    }
}
