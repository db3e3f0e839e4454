/*
 * Pairs a raw multi-register ModBusValue with a CBillingCountersMgr; refreshing does nothing, so
 * the service value keeps whatever it was constructed or set to.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;

namespace Rennetix.DirisDevice
{
    public class DirisValueBillingCounters : DeviceValue
    {
        const int WORDS_SIZE_OF_AN_ALARM = 7;


        public DirisValueBillingCounters()
            : base()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CBillingCountersMgr();
        }

        protected override void UpdateServiceValue(object cacheParam)
        {
        }
    }
}
