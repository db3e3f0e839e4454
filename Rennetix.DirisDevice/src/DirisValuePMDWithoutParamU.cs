/*
 * Converts a two-word Modbus voltage reading into CU millivolts by multiplying by 10, so 23000
 * becomes 230000. It takes no XML node and does not override the availability check.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Metrology;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDWithoutParamU : Rennetix.Device.DeviceValue
    {
        public DirisValuePMDWithoutParamU()
        {
            m_protoValue = new TwoWordsModBusValue();
            this.m_serviceValue = new CU();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CU).MilliVolts =
            (m_protoValue as TwoWordsModBusValue).DoubleValue * 10.0;
        }
    }
}
