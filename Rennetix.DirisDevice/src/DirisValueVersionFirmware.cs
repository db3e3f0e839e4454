/*
 * Reads one Modbus register and publishes it as a version string after dividing by 100, so 215
 * becomes "2.15" under a culture using a period; ToString follows the current culture.
 */
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueVersionFirmware : Rennetix.Device.DeviceValue
    {
        protected override void UpdateServiceValue(object cacheParam=null)
        {
            (m_serviceValue as CVersion).Version = ((m_protoValue as OneWordModBusValue).SingleValue / 100.0f).ToString();
        }

        public DirisValueVersionFirmware()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CVersion();
        }
    }
}
