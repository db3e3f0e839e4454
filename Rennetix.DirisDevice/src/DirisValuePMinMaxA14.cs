/*
 * Publishes a two-register Modbus value as CP watts divided by 1000, so a DoubleValue of 2500000
 * becomes 2500 Watts.
 */
using Device = Rennetix.Device;
using Services = Rennetix.Services;
using ModBus = Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMinMaxA14 : Device.DeviceValue
    {
        public DirisValuePMinMaxA14()
        {
            this.m_protoValue = new ModBus.TwoWordsModBusValue();
            this.m_serviceValue = new Services.CP();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {

            // If m_protoValue holds another type, Watts keeps its previous value.
            if (this.m_protoValue is ModBus.TwoWordsModBusValue)
                (this.m_serviceValue as Services.CP).Watts = (this.m_protoValue as ModBus.TwoWordsModBusValue).DoubleValue / 1000;
        }
    }
}
