// Device stand-in: a Modbus slave listening on 127.0.0.1, MBAP framing (Modbus TCP) or, with
// Rtu set, RTU framing with CRC16 over the same TCP socket. It answers any unit id with function
// codes 1, 2, 3, 4, 6 and 16 on the tables a test or the command line fills (from the command line
// they span the whole address range), and with exception replies: 1 for another function code, 2
// for an address past the table, 3 for a bad quantity.
// Run: mono ModbusSlave.exe [--rtu] <port> [hr|ir|co|di:<address>=<value>,<value>...]...
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Stubs
{
    public class ModbusSlave : IDisposable
    {
        private readonly TcpListener _listener;

        public ModbusSlave(int port = 0, int size = 10000)
        {
            Coils = new bool[size];
            Inputs = new bool[size];
            HoldingRegisters = new ushort[size];
            InputRegisters = new ushort[size];
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public bool[] Coils { get; }
        public bool[] Inputs { get; }
        public ushort[] HoldingRegisters { get; }
        public ushort[] InputRegisters { get; }
        public bool Rtu { get; set; }
        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public ModbusSlave Start()
        {
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            return this;
        }

        public void Dispose() => _listener.Stop();

        public static void Main(string[] args)
        {
            bool rtu = args.Length > 0 && args[0] == "--rtu";
            args = args.Skip(rtu ? 1 : 0).ToArray();
            var slave = new ModbusSlave(int.Parse(args[0]), 65536) { Rtu = rtu };
            foreach (string arg in args.Skip(1))
            {
                string[] parts = arg.Split(':', '=');
                int address = int.Parse(parts[1]);
                ushort[] values = parts[2].Split(',').Select(ushort.Parse).ToArray();
                for (int i = 0; i < values.Length; i++)
                {
                    switch (parts[0])
                    {
                        case "hr": slave.HoldingRegisters[address + i] = values[i]; break;
                        case "ir": slave.InputRegisters[address + i] = values[i]; break;
                        case "co": slave.Coils[address + i] = values[i] != 0; break;
                        case "di": slave.Inputs[address + i] = values[i] != 0; break;
                    }
                }
            }
            slave.Start();
            Console.WriteLine($"Modbus {(rtu ? "RTU-over-TCP" : "TCP")} slave on 127.0.0.1:{slave.Port}");
            Thread.Sleep(Timeout.Infinite);
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    Stream stream = client.GetStream();
                    while (true)
                    {
                        byte[] frame = Rtu ? ServeRtu(stream) : ServeTcp(stream);
                        if (frame != null)
                            stream.Write(frame, 0, frame.Length);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
        }

        private byte[] ServeTcp(Stream stream)
        {
            byte[] header = Read(stream, 7);
            int length = (header[4] << 8) | header[5];
            if (length < 2)
                throw new IOException("Malformed MBAP header.");
            byte[] reply = Answer(Read(stream, length - 1));
            var frame = new byte[7 + reply.Length];
            Buffer.BlockCopy(header, 0, frame, 0, 7);
            frame[4] = (byte)((reply.Length + 1) >> 8);
            frame[5] = (byte)(reply.Length + 1);
            Buffer.BlockCopy(reply, 0, frame, 7, reply.Length);
            return frame;
        }

        private byte[] ServeRtu(Stream stream)
        {
            // Slave, function code, address and quantity (or value); function 16 adds a byte count and the data.
            byte[] head = Read(stream, 7);
            // Frames are cut by the length their function code implies, not by the 3.5-character
            // silence that ends an RTU frame on a serial line. So the rest is the byte count plus
            // two CRC bytes for function 16, or else the second CRC byte.
            int rest = head[1] == 16 ? head[6] + 2 : 1;
            var request = head.Concat(Read(stream, rest)).ToArray();
            if (Crc(request, request.Length - 2) != (request[request.Length - 2] | (request[request.Length - 1] << 8)))
                return null;
            byte[] reply = Answer(request.Skip(1).Take(request.Length - 3).ToArray());
            var frame = new[] { request[0] }.Concat(reply).Concat(new byte[2]).ToArray();
            ushort crc = Crc(frame, frame.Length - 2);
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
            return frame;
        }

        private byte[] Answer(byte[] pdu)
        {
            byte function = pdu[0];
            if (pdu.Length < 5)
                return new[] { (byte)(function | 0x80), (byte)3 };
            int address = (pdu[1] << 8) | pdu[2], quantity = (pdu[3] << 8) | pdu[4];
            lock (this)
            {
                switch (function)
                {
                    case 1:
                    case 2:
                        bool[] bits = function == 1 ? Coils : Inputs;
                        if (quantity < 1 || quantity > 2000) return Error(function, 3);
                        if (address + quantity > bits.Length) return Error(function, 2);
                        var bitReply = new byte[2 + (quantity + 7) / 8];
                        bitReply[0] = function;
                        bitReply[1] = (byte)(bitReply.Length - 2);
                        for (int i = 0; i < quantity; i++)
                            if (bits[address + i]) bitReply[2 + i / 8] |= (byte)(1 << (i % 8));
                        return bitReply;
                    case 3:
                    case 4:
                        ushort[] words = function == 3 ? HoldingRegisters : InputRegisters;
                        if (quantity < 1 || quantity > 125) return Error(function, 3);
                        if (address + quantity > words.Length) return Error(function, 2);
                        var wordReply = new byte[2 + quantity * 2];
                        wordReply[0] = function;
                        wordReply[1] = (byte)(quantity * 2);
                        for (int i = 0; i < quantity; i++)
                        {
                            wordReply[2 + i * 2] = (byte)(words[address + i] >> 8);
                            wordReply[3 + i * 2] = (byte)words[address + i];
                        }
                        return wordReply;
                    case 6:
                        if (address >= HoldingRegisters.Length) return Error(function, 2);
                        HoldingRegisters[address] = (ushort)quantity;
                        return pdu.Take(5).ToArray();
                    case 16:
                        if (quantity < 1 || quantity > 123 || pdu.Length < 6 + quantity * 2 || pdu[5] != quantity * 2) return Error(function, 3);
                        if (address + quantity > HoldingRegisters.Length) return Error(function, 2);
                        for (int i = 0; i < quantity; i++)
                            HoldingRegisters[address + i] = (ushort)((pdu[6 + i * 2] << 8) | pdu[7 + i * 2]);
                        return pdu.Take(5).ToArray();
                    default:
                        return Error(function, 1);
                }
            }
        }

        private static byte[] Error(byte function, byte code) => new[] { (byte)(function | 0x80), code };

        private static byte[] Read(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) <= 0)
                    throw new IOException("Connection closed.");
            return buffer;
        }

        private static ushort Crc(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }
    }
}
