/*
 * Maps a one-register value to the breaker state. A value of exactly 1 means Open. Any other
 * value, including 0, means Closed.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDStatusBreakerState : DeviceValue
    {
        public DirisValuePMDStatusBreakerState()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CStatusBreakerState();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // The value is cast to int before the comparison, so only a value that truncates to 1
            // reports Open.
            if ((int)(m_protoValue as OneWordModBusValue).SingleValue == 1)
                (m_serviceValue as CStatusBreakerState).StatusBreakerState = StatusBreakerState.Open;
            else
                (m_serviceValue as CStatusBreakerState).StatusBreakerState = StatusBreakerState.Closed;
        }
    }
}
