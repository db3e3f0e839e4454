/*
 * Reads a pair of Modbus registers as a 32-bit IEEE float. It does this by reinterpreting their
 * bits rather than converting the integer they form.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace Rennetix.ProtocolModBus
{
    [DataContract (Name="TwoWordsGenericModBusValue")]
    public class TwoWordsGenericModBusValue : TwoWordsModBusValue
    {
        public TwoWordsGenericModBusValue()
            : base()
        { }

        public TwoWordsGenericModBusValue(ushort[] regs)
            : base(regs)
        {}

        public TwoWordsGenericModBusValue(string s_val)
            : base(s_val)
        { }

        public TwoWordsGenericModBusValue(ushort val1, ushort val2)
            : base(val1, val2)
        { }

        public override float SingleValue
        {
            get
            {
                // Reversing the registers puts the second register's bytes first. For example,
                // {0x3F80, 0x0000} becomes bytes 00 00 80 3F, which gives 1.0f on a little-endian
                // host.
                ushort[] data = ValueAsRegisters.Reverse().ToArray();
                Byte[] bytes1 = new Byte[2];
                Byte[] bytes2 = new Byte[2];
                Byte[] bytes = new Byte[4];

                bytes1 = BitConverter.GetBytes(data[0]);
                bytes2 = BitConverter.GetBytes(data[1]);

                bytes[0] = bytes1[0];
                bytes[1] = bytes1[1];
                bytes[2] = bytes2[0];
                bytes[3] = bytes2[1];

                return BitConverter.ToSingle(bytes, 0);
            }
        }

        public override double DoubleValue
        {
            get
            {
                // The float is only widened to double here, so the result has single precision.
                return SingleValue;
            }
        }
    }
}
