/*
 * Exposes one Modbus word as a signed 16-bit test value. The constructor pairs a one-word protocol
 * value with a CTestALMS16, and UpdateServiceValue stores the word's SingleValue, cast to short,
 * as SourceValue.
 */
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDTestAlmS16 : DeviceValue
    {
        public DirisValuePMDTestAlmS16()
            : base()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CTestALMS16();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CTestALMS16).SourceValue = (short)(m_protoValue as OneWordModBusValue).SingleValue;
        }
    }
}
