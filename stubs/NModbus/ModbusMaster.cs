// Stand-in for the NModbus library: the master and its transport. TCP frames carry the MBAP
// header (transaction id, protocol 0, length, unit id); RTU frames carry the slave address and a
// CRC16. An exception reply (function code | 0x80) raises SlaveException.
using System;
using System.IO;
using NModbus.Data;
using NModbus.IO;

namespace NModbus
{
    internal class ModbusMaster : IModbusMaster, IModbusTransport
    {
        private readonly IStreamResource _stream;
        private readonly bool _rtu;
        private ushort _transactionId;

        public ModbusMaster(IStreamResource stream, bool rtu)
        {
            _stream = stream;
            _rtu = rtu;
        }

        public int Retries { get; set; }

        public IModbusTransport Transport => this;

        /// <summary>
        /// NModbus checks each read's count before sending and throws ArgumentException outside 1
        /// to 2000 for coils and inputs or 1 to 125 for registers. This stub sends any count as it
        /// is, so out-of-range reads reach the slave.
        /// </summary>
        public bool[] ReadCoils(byte slave, ushort start, ushort count) => Frames.Bits(Execute(slave, Frames.Pdu(1, start, count)), count);

        public bool[] ReadInputs(byte slave, ushort start, ushort count) => Frames.Bits(Execute(slave, Frames.Pdu(2, start, count)), count);

        public ushort[] ReadHoldingRegisters(byte slave, ushort start, ushort count) => Frames.Registers(Execute(slave, Frames.Pdu(3, start, count)), count);

        public ushort[] ReadInputRegisters(byte slave, ushort start, ushort count) => Frames.Registers(Execute(slave, Frames.Pdu(4, start, count)), count);

        public void WriteSingleRegister(byte slave, ushort address, ushort value) => Execute(slave, Frames.Pdu(6, address, value));

        /// <summary>
        /// NModbus rejects a null data array, or one with no registers or more than 123, before
        /// sending. This stub makes no such check and frames whatever array it is given.
        /// </summary>
        public void WriteMultipleRegisters(byte slave, ushort start, ushort[] data) => Execute(slave, Frames.WriteRegisters(start, data));

        public void Dispose() => _stream.Dispose();

        /// <summary>Sends the request PDU and returns the reply PDU (function code first).</summary>
        private byte[] Execute(byte slave, byte[] pdu)
        {
            byte[] reply = _rtu ? ExchangeRtu(slave, pdu) : ExchangeTcp(slave, pdu);
            if (reply[0] == (pdu[0] | 0x80))
                throw new SlaveException(reply[0], reply[1]);
            if (reply[0] != pdu[0])
                throw new IOException($"Unexpected function code {reply[0]} in reply to {pdu[0]}.");
            return reply;
        }

        private byte[] ExchangeTcp(byte slave, byte[] pdu)
        {
            ushort id = ++_transactionId;
            var frame = new byte[7 + pdu.Length];
            frame[0] = (byte)(id >> 8);
            frame[1] = (byte)id;
            frame[4] = (byte)((pdu.Length + 1) >> 8);
            frame[5] = (byte)(pdu.Length + 1);
            frame[6] = slave;
            Buffer.BlockCopy(pdu, 0, frame, 7, pdu.Length);
            _stream.Write(frame, 0, frame.Length);
            while (true)
            {
                byte[] header = ReadExactly(7);
                int length = (header[4] << 8) | header[5];
                if (length < 3)
                    throw new IOException("Malformed MBAP header.");
                byte[] reply = ReadExactly(length - 1);
                // A late reply to an earlier request that timed out is skipped.
                if (((header[0] << 8) | header[1]) == id)
                    return reply;
            }
        }

        private byte[] ExchangeRtu(byte slave, byte[] pdu)
        {
            var frame = new byte[pdu.Length + 3];
            frame[0] = slave;
            Buffer.BlockCopy(pdu, 0, frame, 1, pdu.Length);
            Frames.AppendCrc(frame);
            _stream.Write(frame, 0, frame.Length);
            // Slave, function code, then exception code, byte count (reads) or address high byte (writes).
            byte[] head = ReadExactly(3);
            int rest = (head[1] & 0x80) != 0 ? 0 : head[1] <= 4 ? head[2] : 3;
            var reply = new byte[3 + rest + 2];
            Buffer.BlockCopy(head, 0, reply, 0, 3);
            Buffer.BlockCopy(ReadExactly(rest + 2), 0, reply, 3, rest + 2);
            if (!Frames.CheckCrc(reply))
                throw new IOException("RTU reply with a bad CRC.");
            if (reply[0] != slave)
                throw new IOException($"RTU reply from slave {reply[0]} instead of {slave}.");
            var result = new byte[reply.Length - 3];
            Buffer.BlockCopy(reply, 1, result, 0, result.Length);
            return result;
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
            {
                n = _stream.Read(buffer, read, count - read);
                if (n <= 0)
                    throw new IOException("Connection closed by the slave.");
            }
            return buffer;
        }
    }
}
