/*
 * Holds a 64-bit value as four 16-bit Modbus registers, with the first register most significant,
 * and reads it back as a signed, unsigned or IEEE double number. The constructors fill the
 * register array from a decimal string, from four words or from an existing array, and Init
 * overwrites an existing array in place. Swap does the word combining that IntValue and UIntValue
 * share. DoubleValue reinterprets IntValue's bits, and Value formats that double with the
 * invariant culture.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.ProtocolModBus
{
    [DataContract]
    public class FourWordsGenericModBusValue : ModBusValue
    {
        /// <summary>
        /// Combines the words with val1 as the top 16 bits: (0x0001, 0, 0, 0x0002) gives
        /// 0x0001000000000002. A val1 of 0x8000 or more makes the result negative.
        /// </summary>
        public static long Swap(ushort val1, ushort val2, ushort val3, ushort val4)
        {
            return ((long)val1 << 48) + ((long)val2 << 32) + ((long)val3 << 16) + val4;
        }

        public FourWordsGenericModBusValue()
        {
            ValueAsRegisters = new ushort[4];
        }

        public FourWordsGenericModBusValue(ushort[] regs)
            : base(regs)
        {
        }

        /// <summary>
        /// Parses the text as an unsigned 64-bit decimal with the invariant culture and splits it
        /// top word first: "65538" gives {0, 0, 1, 2}. Text that is not numeric or lies outside the
        /// ulong range throws.
        /// </summary>
        public FourWordsGenericModBusValue(string s_val)
        {
            ulong val = ulong.Parse(s_val, CultureInfo.InvariantCulture);

            ValueAsRegisters = new ushort[4];
            ValueAsRegisters[0] = (ushort)(val >> 48);
            ValueAsRegisters[1] = (ushort)(val >> 32);
            ValueAsRegisters[2] = (ushort)(val >> 16);
            ValueAsRegisters[3] = (ushort)(val & (ulong)65535);
        }

        public FourWordsGenericModBusValue(ushort val1, ushort val2, ushort val3, ushort val4)
        {
            ValueAsRegisters = new ushort[4];
            ValueAsRegisters[0] = val1;
            ValueAsRegisters[1] = val2;
            ValueAsRegisters[2] = val3;
            ValueAsRegisters[3] = val4;
        }
        /// <summary>
        /// Writes into the existing array, so the array must already hold four slots.
        /// </summary>
        public void Init(ushort val1, ushort val2, ushort val3, ushort val4)
        {
            ValueAsRegisters[0] = val1;
            ValueAsRegisters[1] = val2;
            ValueAsRegisters[2] = val3;
            ValueAsRegisters[3] = val4;
        }
        /// <summary>
        /// Casting Swap's signed result back to ulong restores the unsigned range: four 0xFFFF
        /// words give 18446744073709551615 here and -1 from IntValue.
        /// </summary>
        public virtual ulong UIntValue
        {
            get
            {
                return (ulong)Swap(ValueAsRegisters[0], ValueAsRegisters[1], ValueAsRegisters[2], ValueAsRegisters[3]);
            }
        }
        public virtual long IntValue
        {
            get
            {
                return Swap(ValueAsRegisters[0], ValueAsRegisters[1], ValueAsRegisters[2], ValueAsRegisters[3]);
            }
        }
        public virtual double DoubleValue
        {
            get
            {
                // Reinterprets the 64 bits rather than converting the number: registers {0x4059,
                // 0, 0, 0} give 100.0.
                return BitConverter.Int64BitsToDouble(IntValue);
            }
        }
        public override string Value
        {
            get
            {
                string value = string.Empty;

                // With one register or none, the text stays empty.
                if (ValueAsRegisters.Length > 1)
                {
                    value = DoubleValue.ToString(CultureInfo.InvariantCulture);
                }

                return value;
            }
        }

    }
}
