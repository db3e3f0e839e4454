/*
 * Keeps one Modbus register and exposes it as an unsigned, signed and float number, with Value
 * giving the float view as invariant text.
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.ProtocolModBus
{
    [DataContract]
    public class OneWordModBusValue : ModBusValue
    {
        public OneWordModBusValue()
        {
            ValueAsRegisters = new ushort[1];
        }
        public OneWordModBusValue(ushort val)
        {
            ValueAsRegisters = new ushort[1];
            ValueAsRegisters[0] = val;
        }

        /// <summary>
        /// Text outside 0 to 65535 throws OverflowException, and non-numeric text throws
        /// FormatException.
        /// </summary>
        public OneWordModBusValue(string s_val) : this(ushort.Parse(s_val, CultureInfo.InvariantCulture))
        {
        }

        public virtual ushort UIntValue
        {
            get
            {
                return ValueAsRegisters[0];
            }
        }
        public virtual short IntValue
        {
            get
            {
                // Reinterprets the bits: 0xFFFF gives -1.
                return (short)ValueAsRegisters[0];
            }
        }
        public virtual float SingleValue
        {
            get
            {
                // A numeric conversion, not a bit reinterpretation: 65535 gives 65535.0f, so Value
                // prints the unsigned number.
                return ValueAsRegisters[0];
            }
        }
        public override string Value
        {
            get
            {
                string value = string.Empty;

                // A null or empty register array gives empty text rather than an exception.
                if (ValueAsRegisters != null && ValueAsRegisters.Length != 0)
                {
                    value = SingleValue.ToString(CultureInfo.InvariantCulture);
                }

                return value;
            }
        }
    }
}
