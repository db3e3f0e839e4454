/*
 * Converts the one-word phase rotation register into the service value's rotation.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDPhaseRotation : DeviceValue
    {
        public DirisValuePMDPhaseRotation()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CPhaseRotation();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Only 1 gives CBA; 0 and every other value give ABC.
            if ((int)(m_protoValue as OneWordModBusValue).SingleValue == 1)
                (m_serviceValue as CPhaseRotation).PhaseRotation = PhaseRotation.CBA;
            else
                (m_serviceValue as CPhaseRotation).PhaseRotation = PhaseRotation.ABC;
        }
    }
}
