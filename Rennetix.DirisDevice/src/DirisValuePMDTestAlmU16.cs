/*
 * Exposes one Modbus word as an unsigned 16-bit test value. The constructor pairs a one-word
 * protocol value with a CTestALMU16, and UpdateServiceValue stores the word's SingleValue, cast to
 * ushort, as SourceValue.
 */
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDTestAlmU16 : DeviceValue
    {
        public DirisValuePMDTestAlmU16()
            : base()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CTestALMU16();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CTestALMU16).SourceValue = (ushort)(m_protoValue as OneWordModBusValue).SingleValue;
        }
    }
}
