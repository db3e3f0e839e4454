using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// A two-word current value scaled by 100, so a raw value of 25 gives 2500 mA.
    /// </summary>
    public class DirisValueCMV2I : DeviceValue
    {
        public DirisValueCMV2I()
        {
            // instance of protocol value object
            m_protoValue = new TwoWordsModBusValue();

            // instance of service value object and init to 0
            m_serviceValue = new CI();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CI).MilliAmps = (m_protoValue as TwoWordsModBusValue).DoubleValue * 100;
        }
    }
}
