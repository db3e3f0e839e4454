/*
 * Produces a signed power in CP watts from three registers: the first two are combined through
 * TwoWordsModBusValue, and the third carries the sign.
 */
using Device = Rennetix.Device;
using Services = Rennetix.Services;
using ModBus = Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueCMV2P : Device.DeviceValue
    {
        public DirisValueCMV2P()
        {
            this.m_protoValue = new ModBus.ModBusValue();
            this.m_serviceValue = new Services.CP();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            var modBusValue = this.m_protoValue as ModBus.ModBusValue;
            var mbvWordReal32 = new ModBus.TwoWordsModBusValue(modBusValue.ValueAsRegisters[0], modBusValue.ValueAsRegisters[1]);
            var result = mbvWordReal32.DoubleValue;
            // Only a third register of exactly 1 negates the result; 0 or any other value leaves
            // it as read. Fewer than three registers make the indexing throw.
            if (modBusValue.ValueAsRegisters[2] == 1)
                result *= -1;

            (this.m_serviceValue as Services.CP).Watts = result;
        }
    }
}
