/*
 * Copies a one-register value into the number of states. The value is cast to int, which drops any
 * fractional part.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueStatesMaxNumber : DeviceValue
    {
        public DirisValueStatesMaxNumber()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CStatesNumber();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CStatesNumber).StatesNumber = (int)(m_protoValue as OneWordModBusValue).SingleValue;
        }
    }
}
