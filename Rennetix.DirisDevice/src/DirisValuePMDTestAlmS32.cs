/*
 * Exposes two Modbus words as a signed 32-bit test value. The constructor pairs a two-word
 * protocol value with a CTestALMS32, and UpdateServiceValue stores the DoubleValue, cast to int,
 * as SourceValue.
 */
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDTestAlmS32 : DeviceValue
    {
        public DirisValuePMDTestAlmS32()
            : base()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CTestALMS32();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CTestALMS32).SourceValue = (int)(m_protoValue as TwoWordsModBusValue).DoubleValue;
        }
    }
}
