// Stand-in for the Dart.Snmp library: BER encoding and decoding of the SNMP message fields
// (tag, length, content; integers, unsigned integers, object identifiers).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

// The agent stand-in encodes and decodes with the same code.
[assembly: InternalsVisibleTo("SnmpAgent")]

namespace Dart.Snmp
{
    internal struct Tlv
    {
        public byte Tag;
        public byte[] Content;

        public List<Tlv> Children => Parse(Content);

        public static List<Tlv> Parse(byte[] data)
        {
            var items = new List<Tlv>();
            for (int pos = 0; pos < data.Length;)
            {
                byte tag = data[pos++];
                int length = data[pos++];
                if ((length & 0x80) != 0)
                {
                    int count = length & 0x7F;
                    for (length = 0; count-- > 0;)
                        length = (length << 8) | data[pos++];
                }
                if (length < 0 || pos + length > data.Length)
                    throw new FormatException("BER length runs past the end of the data.");
                items.Add(new Tlv { Tag = tag, Content = data.Skip(pos).Take(length).ToArray() });
                pos += length;
            }
            return items;
        }
    }

    internal static class Ber
    {
        public static byte[] Encode(byte tag, params byte[][] parts)
        {
            byte[] content = parts.SelectMany(p => p).ToArray();
            int n = content.Length;
            byte[] length = n < 0x80 ? new[] { (byte)n } : n < 0x100 ? new byte[] { 0x81, (byte)n } : new byte[] { 0x82, (byte)(n >> 8), (byte)n };
            return new[] { tag }.Concat(length).Concat(content).ToArray();
        }

        /// <summary>Shortest two's complement form, most significant byte first.</summary>
        public static byte[] Signed(long value)
        {
            var bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)value);
                value >>= 8;
            }
            while (!(value == 0 && bytes[0] < 0x80) && !(value == -1 && bytes[0] >= 0x80));
            return bytes.ToArray();
        }

        public static byte[] Unsigned(ulong value)
        {
            var bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)value);
                value >>= 8;
            }
            while (value != 0);
            if (bytes[0] >= 0x80)
                bytes.Insert(0, 0);
            return bytes.ToArray();
        }

        public static long ToSigned(byte[] content) =>
            content.Aggregate(content.Length > 0 && content[0] >= 0x80 ? -1L : 0L, (v, b) => (v << 8) | b);

        public static ulong ToUnsigned(byte[] content) => content.Aggregate(0UL, (v, b) => (v << 8) | b);

        /// <summary>"1.3.6.1..." to content bytes: the first two arcs as 40 * a + b, each arc base 128.</summary>
        public static byte[] Oid(string oid)
        {
            uint[] arcs = oid.Trim('.').Split('.').Select(uint.Parse).ToArray();
            if (arcs.Length < 2)
                throw new FormatException($"'{oid}' is not an object identifier.");
            var bytes = new List<byte>();
            foreach (uint arc in new[] { arcs[0] * 40 + arcs[1] }.Concat(arcs.Skip(2)))
            {
                var chunk = new List<byte> { (byte)(arc & 0x7F) };
                for (uint rest = arc >> 7; rest != 0; rest >>= 7)
                    chunk.Insert(0, (byte)(0x80 | (rest & 0x7F)));
                bytes.AddRange(chunk);
            }
            return bytes.ToArray();
        }

        public static string ToOid(byte[] content)
        {
            var arcs = new List<ulong>();
            ulong arc = 0;
            foreach (byte b in content)
            {
                arc = (arc << 7) | (uint)(b & 0x7F);
                if (b < 0x80)
                {
                    arcs.Add(arc);
                    arc = 0;
                }
            }
            if (arcs.Count == 0)
                return string.Empty;
            ulong first = Math.Min(arcs[0] / 40, 2);
            arcs.Insert(1, arcs[0] - first * 40);
            arcs[0] = first;
            return string.Join(".", arcs);
        }
    }
}
