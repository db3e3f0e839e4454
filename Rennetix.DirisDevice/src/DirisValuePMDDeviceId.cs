/*
 * Publishes a single Modbus register's IntValue as the DeviceId string of a CDeviceId.
 * InvariantCulture keeps the digits from depending on the current culture.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Globalization;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDDeviceId : DeviceValue
    {
        public DirisValuePMDDeviceId()
        {
            this.m_protoValue = new OneWordModBusValue();
            this.m_serviceValue = new CDeviceId();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {

            (this.m_serviceValue as CDeviceId).DeviceId = (this.m_protoValue as OneWordModBusValue).IntValue.ToString(CultureInfo.InvariantCulture);

        }
    }
}
