/*
 * Abstract base holding impulse counters as raw ModBusValue registers plus a CImpulseCountersMgr;
 * subclasses decode the register layout in UpdateServiceValue.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueImpulseCounters : DeviceValue
    {
        public DirisValueImpulseCounters()
            : base()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CImpulseCountersMgr();
        }
 
    }
}
