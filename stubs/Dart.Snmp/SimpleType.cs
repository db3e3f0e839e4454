// Stand-in for the Dart.Snmp library: the SNMP value types a variable carries, with their BER tags.
// Text-like values (octet strings, object identifiers, IP addresses) are Opaque; 32-bit unsigned
// values (gauges, counters, time ticks) are UInteger.
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Dart.Snmp.SimpleType
{
    public abstract class TypeBase
    {
        protected TypeBase(byte tag, object value)
        {
            Tag = tag;
            Value = value;
        }

        public object Value { get; }

        internal byte Tag { get; }

        internal abstract byte[] Content { get; }

        internal byte[] Encode() => Ber.Encode(Tag, Content);

        public override string ToString() => Convert.ToString(Value, CultureInfo.InvariantCulture);

        internal static TypeBase Decode(Tlv tlv)
        {
            byte[] c = tlv.Content;
            switch (tlv.Tag)
            {
                case 0x02: return new Integer((int)Ber.ToSigned(c));
                case 0x04: return new OctetString(c);
                case 0x06: return new ObjectIdentifier(Ber.ToOid(c));
                case 0x40: return new IpAddress(new System.Net.IPAddress(c));
                case 0x41: return new Counter32((uint)Ber.ToUnsigned(c));
                case 0x42: return new Gauge32((uint)Ber.ToUnsigned(c));
                case 0x43: return new TimeTicks((uint)Ber.ToUnsigned(c));
                case 0x44: return new Opaque(c);
                case 0x46: return new Counter64(Ber.ToUnsigned(c));
                default: return new Null(tlv.Tag);
            }
        }
    }

    public class Opaque : TypeBase
    {
        public Opaque(byte[] data) : this(0x44, data, data) { }

        protected Opaque(byte tag, byte[] data, object value) : base(tag, value)
        {
            Data = data;
        }

        public byte[] Data { get; }

        internal override byte[] Content => Data;

        public override string ToString() => Value is byte[] ? string.Concat(Data.Select(b => b.ToString("X2"))) : base.ToString();
    }

    public class OctetString : Opaque
    {
        public OctetString(string text) : base(0x04, Encoding.UTF8.GetBytes(text ?? string.Empty), text ?? string.Empty) { }

        public OctetString(byte[] data) : base(0x04, data, Encoding.UTF8.GetString(data)) { }
    }

    public class ObjectIdentifier : Opaque
    {
        public ObjectIdentifier(string oid) : base(0x06, Ber.Oid(oid), oid) { }
    }

    public class IpAddress : Opaque
    {
        public IpAddress(System.Net.IPAddress address) : base(0x40, address.GetAddressBytes(), address) { }
    }

    public class Integer : TypeBase
    {
        public Integer(int value) : base(0x02, value) { }

        internal override byte[] Content => Ber.Signed((int)Value);
    }

    public class UInteger : TypeBase
    {
        public UInteger(uint value) : this(0x42, value) { }

        protected UInteger(byte tag, uint value) : base(tag, value) { }

        internal override byte[] Content => Ber.Unsigned((uint)Value);
    }

    public class Gauge32 : UInteger
    {
        public Gauge32(uint value) : base(0x42, value) { }
    }

    public class Counter32 : UInteger
    {
        public Counter32(uint value) : base(0x41, value) { }
    }

    public class TimeTicks : UInteger
    {
        public TimeTicks(uint value) : base(0x43, value) { }
    }

    public class Counter64 : TypeBase
    {
        public Counter64(ulong value) : base(0x46, value) { }

        internal override byte[] Content => Ber.Unsigned((ulong)Value);
    }

    /// <summary>No value: NULL in requests, or the v2c exceptions noSuchObject, noSuchInstance, endOfMibView in replies.</summary>
    public class Null : TypeBase
    {
        public Null() : this(0x05) { }

        internal Null(byte tag) : base(tag, tag == 0x80 ? "noSuchObject" : tag == 0x81 ? "noSuchInstance" : tag == 0x82 ? "endOfMibView" : null) { }

        internal override byte[] Content => new byte[0];
    }
}
