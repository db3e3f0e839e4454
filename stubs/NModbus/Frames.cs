// Stand-in for the NModbus library: building request PDUs, unpacking reply data and the RTU CRC16.
using System;
using System.IO;

namespace NModbus.Data
{
    internal static class Frames
    {
        public static byte[] Pdu(byte function, ushort address, ushort value) =>
            new[] { function, (byte)(address >> 8), (byte)address, (byte)(value >> 8), (byte)value };

        public static byte[] WriteRegisters(ushort start, ushort[] data)
        {
            var pdu = new byte[6 + data.Length * 2];
            Buffer.BlockCopy(Pdu(16, start, (ushort)data.Length), 0, pdu, 0, 5);
            pdu[5] = (byte)(data.Length * 2);
            for (int i = 0; i < data.Length; i++)
            {
                pdu[6 + i * 2] = (byte)(data[i] >> 8);
                pdu[7 + i * 2] = (byte)data[i];
            }
            return pdu;
        }

        public static bool[] Bits(byte[] reply, int count)
        {
            CheckByteCount(reply, (count + 7) / 8);
            var bits = new bool[count];
            for (int i = 0; i < count; i++)
                bits[i] = (reply[2 + i / 8] & (1 << (i % 8))) != 0;
            return bits;
        }

        public static ushort[] Registers(byte[] reply, int count)
        {
            CheckByteCount(reply, count * 2);
            var registers = new ushort[count];
            for (int i = 0; i < count; i++)
                registers[i] = (ushort)((reply[2 + i * 2] << 8) | reply[3 + i * 2]);
            return registers;
        }

        private static void CheckByteCount(byte[] reply, int expected)
        {
            if (reply.Length < 2 || reply[1] != expected || reply.Length < 2 + expected)
                throw new IOException($"Reply holds {(reply.Length < 2 ? 0 : reply[1])} data bytes instead of {expected}.");
        }

        /// <summary>CRC16 (polynomial 0xA001, start 0xFFFF) of all but the last two bytes, which receive it low byte first.</summary>
        public static void AppendCrc(byte[] frame)
        {
            ushort crc = Crc(frame, frame.Length - 2);
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
        }

        public static bool CheckCrc(byte[] frame) =>
            Crc(frame, frame.Length - 2) == (frame[frame.Length - 2] | (frame[frame.Length - 1] << 8));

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
