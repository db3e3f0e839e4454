using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;
using log4net;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Holds the number of multi-fluid inputs as read from a single register word.
    /// </summary>
    public class DirisValuePMDMultiFluidFeederNumber : DeviceValue
    {
        public DirisValuePMDMultiFluidFeederNumber()
        {
            // instance of protocol value object : numberOfMFF = OneWordModBusValue()
            m_protoValue = new OneWordModBusValue();

            // instance of multiFluidFeederNumber object
            m_serviceValue = new CMultiFluidNumber();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // converts modbus data m_protoValue in CMultiFluidNumber
            ((m_serviceValue as CMultiFluidNumber).MultiFluidNumber) = (int)((m_protoValue as OneWordModBusValue).SingleValue);
        }
    }
}
