/*
 * Maps a one-word Modbus register to a CPercentage, and each update divides its SingleValue by
 * 100, so a raw 1234 reads as 12.34 percent.
 */
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDPercentage : Rennetix.Device.DeviceValue
    {
        public DirisValuePMDPercentage()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new Rennetix.Services.CPercentage();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as Rennetix.Services.CPercentage).Percentage = (m_protoValue as OneWordModBusValue).SingleValue / 100.0;
        }
    }
}
