/*
 * Copies a two-register value into a trip count. The value is cast to int, so any fractional part
 * is dropped.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDStatusTripCount : DeviceValue
    {
        public DirisValuePMDStatusTripCount()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CCount();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CCount).Count = (int)(m_protoValue as TwoWordsModBusValue).DoubleValue;
        }
    }
}
