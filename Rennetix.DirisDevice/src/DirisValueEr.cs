/*
 * Turns a two-word reactive-energy register counted in kvarh into varh for CEr. The maximum is
 * fixed at 99,999,999,000 varh.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueEr : DeviceValue
    {
        // Protected members
        const ulong MAXIMUM_VARH_VALUE = 99999999000; // 99 999 999 kVarh
     
        /// <summary>
        /// Multiplies by 1000, so a register value of 1234 gives 1,234,000 varh.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CEr).Varh = (ulong)(m_protoValue as TwoWordsModBusValue).UIntValue * 1000;
        }

        // Public members
        public DirisValueEr()
        {
            // init protocol value
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CEr();
            (m_serviceValue as CEr).MaxVarhValue = MAXIMUM_VARH_VALUE;
        }
    }
}
