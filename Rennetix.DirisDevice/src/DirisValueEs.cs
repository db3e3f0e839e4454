/*
 * Turns a two-word apparent-energy register counted in kVAh into VAh for CEs. The maximum is fixed
 * at 99,999,999,000 VAh.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

// Specific device implementation
namespace Rennetix.DirisDevice
{
    public class DirisValueEs : DeviceValue
    {
        const ulong MAXIMUM_VAH_VALUE = 99999999000; // 99 999 999 kVah
        // Protected members
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CEs).VAh = (ulong)(m_protoValue as TwoWordsModBusValue).UIntValue * 1000;
        }

        // Public members
        public DirisValueEs()
        {
            // init protocol value
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CEs();
            (m_serviceValue as CEs).MaxVAhValue = MAXIMUM_VAH_VALUE;
        }
    }
}
