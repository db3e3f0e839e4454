/*
 * Turns a two-word Modbus value into a CS whose va is the unsigned 32-bit value divided by 1000;
 * for example, 2500 becomes 2.5.
 */
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;


namespace Rennetix.DirisDevice
{
    public class DirisValueSMinMaxA14 : DeviceValue
    {
        public DirisValueSMinMaxA14()
            : base()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CS();
        }


        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // If either value has been replaced with a different type, the update is skipped and
            // va keeps its previous value.
            if (m_protoValue is TwoWordsModBusValue && m_serviceValue is CS)
            {
                (m_serviceValue as CS).va = (m_protoValue as TwoWordsModBusValue).UIntValue / 1000.0;
            }
        }
    }
}
