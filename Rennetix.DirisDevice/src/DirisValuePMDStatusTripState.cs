/*
 * Maps a one-register value to the trip state. Exactly 1 means Triggered. Any other value,
 * including 0, means Untriggered.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDStatusTripState : DeviceValue
    {
        public DirisValuePMDStatusTripState()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CStatusTripState();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // The int cast truncates, so only a value that truncates to 1 reports Triggered.
            if ((int)(m_protoValue as OneWordModBusValue).SingleValue == 1)
                (m_serviceValue as CStatusTripState).StatusTripState = StatusTripState.Triggered;
            else
                (m_serviceValue as CStatusTripState).StatusTripState = StatusTripState.Untriggered;
        }
    }
}
