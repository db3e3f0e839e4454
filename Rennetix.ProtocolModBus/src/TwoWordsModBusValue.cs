/*
 * Holds a 32-bit value as two 16-bit Modbus registers, with the high word at index 0. Swap
 * combines them into an int, and the typed getters convert from that int. The string constructor
 * splits an int back into the two registers.
 */
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.ProtocolModBus
{
    [DataContract(Name = "TwoWordsModBusValue")]
    public class TwoWordsModBusValue : ModBusValue
    {
        /// <summary>
        /// The shift happens in int, so a high word of 0x8000 or more gives a negative result. For
        /// example, 0xFFFF and 0xFFFF give -1.
        /// </summary>
        public static int Swap(ushort val1, ushort val2)
        {
            return (val1 << 16) + val2;
        }

        public TwoWordsModBusValue() 
        { 
            ValueAsRegisters = new ushort[2]; 
        }

        public TwoWordsModBusValue(ushort[] regs)
            : base(regs)
        { }
        
        public TwoWordsModBusValue(string s_val) 
        {
            // A negative input keeps its two's-complement bits. For example, "-1" stores 0xFFFF in
            // both registers.
            int val = int.Parse(s_val, CultureInfo.InvariantCulture);

            ValueAsRegisters = new ushort[2];
            ValueAsRegisters[0]  = (ushort)(val >> 16);
            ValueAsRegisters[1] = (ushort)(val & 0xFFFF);
        }

        public TwoWordsModBusValue(ushort val1, ushort val2)
        { 
            ValueAsRegisters = new ushort[2];
            ValueAsRegisters[0] = val1;
            ValueAsRegisters[1] = val2;
        }

        /// <summary>
        /// This reuses the existing array, so ValueAsRegisters must already hold at least two
        /// elements.
        /// </summary>
        public void Init(ushort val1, ushort val2)
        {
            ValueAsRegisters[0] = val1;
            ValueAsRegisters[1] = val2;
        }

        public virtual uint UIntValue
        {
            get
            {
                return (uint)Swap(ValueAsRegisters[0], ValueAsRegisters[1]);
            }
        }
        public virtual int IntValue
        {
            get
            {
                return Swap(ValueAsRegisters[0], ValueAsRegisters[1]);
            }
        }

        public virtual float SingleValue
        {
            get
            {
                // The integer is converted numerically, so 0x0000 and 0x0001 yield 1.0f. The bits
                // are not reinterpreted here.
                return Swap(ValueAsRegisters[0], ValueAsRegisters[1]);
            }
        }

        public virtual double DoubleValue
        {
            get
            {
                return Swap(ValueAsRegisters[0], ValueAsRegisters[1]);
            }
        }

        public override string Value
        {
            get
            {
                string val = string.Empty;
                // An array with fewer than two registers gives an empty string. Subclasses change
                // the text by overriding SingleValue.
                if (ValueAsRegisters.Length > 1)
                {
                    val = SingleValue.ToString(CultureInfo.InvariantCulture);
                }

                return val;
            }
        }
    }
}
