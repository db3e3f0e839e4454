/*
 * Single-register value that adds DoubleValue, the raw register widened as an unsigned number, to
 * OneWordModBusValue; the string constructor accepts 0 to 65535 in the invariant culture and
 * throws otherwise.
 */
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.ProtocolModBus
{
    [DataContract]
    public class OneWordGenericModBusValue : OneWordModBusValue
    {
        public OneWordGenericModBusValue()
        {
        }
        public OneWordGenericModBusValue(ushort val)
            : base (val)
        {
        }

        public OneWordGenericModBusValue(string s_val) : this(ushort.Parse(s_val, CultureInfo.InvariantCulture))
        {
        }

        public virtual double DoubleValue
        {
            get
            {
                return ValueAsRegisters[0];
            }
        }
    }
}
