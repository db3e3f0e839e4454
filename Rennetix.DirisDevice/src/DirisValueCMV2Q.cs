/*
 * Builds a signed reactive power from a three-register frame. Registers 0 and 1 give the
 * magnitude, and register 2 sets the sign.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueCMV2Q : DeviceValue
    {
        public DirisValueCMV2Q()
        {
            this.m_protoValue = new ModBusValue();
            this.m_serviceValue = new CQ();
        }
        /// <summary>
        /// Updates the service value from the proto value
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue inpMbValue = this.m_protoValue as ModBusValue;

            double val = new TwoWordsModBusValue(inpMbValue.ValueAsRegisters[0], inpMbValue.ValueAsRegisters[1]).DoubleValue;

            // Only a third register equal to 1 negates the value. Example: magnitude 500 with flag
            // 1 gives -500, and any other flag keeps 500.
            if (inpMbValue.ValueAsRegisters[2] == 1)
                val *= -1;

            (this.m_serviceValue as CQ).var = val;
        }
    }
}
