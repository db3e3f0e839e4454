/*
 * Exposes two Modbus words as an unsigned 32-bit test value. The constructor pairs a two-word
 * protocol value with a CTestALMU32, and UpdateServiceValue stores the DoubleValue, cast to uint,
 * as SourceValue.
 */
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDTestAlmU32 : DeviceValue
    {
        public DirisValuePMDTestAlmU32()
            : base()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CTestALMU32();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CTestALMU32).SourceValue = (uint)(m_protoValue as TwoWordsModBusValue).DoubleValue;
        }
    }
}
