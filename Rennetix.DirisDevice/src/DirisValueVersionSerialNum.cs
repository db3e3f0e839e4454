/*
 * Copies the Value of a two-register Modbus reading unchanged into CVersion.Version; unlike the
 * firmware version, it applies no scaling.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueVersionSerialNum : Rennetix.Device.DeviceValue
    {
        public DirisValueVersionSerialNum()
        {
            m_protoValue = new TwoWordsModBusValue();
            this.ServiceValue = new CVersion();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CVersion).Version = (m_protoValue as TwoWordsModBusValue).Value;
        }
    }
}
