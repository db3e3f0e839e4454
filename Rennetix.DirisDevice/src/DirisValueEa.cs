/*
 * Turns a two-word active-energy register counted in kWh into Wh for CEa. The maximum is fixed at
 * 99,999,999,000 Wh.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    public class DirisValueEa : DeviceValue
    {
        const ulong MAXIMUM_WH_VALUE = 99999999000; // 99 999 999 kWh

        /// <summary>
        /// Multiplies by 1000, so a register value of 1234 gives 1,234,000 Wh.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CEa).Wh = (ulong)(m_protoValue as TwoWordsModBusValue).UIntValue * 1000;
        }

        public DirisValueEa()
        {
            // init protocol value
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new CEa();
            (m_serviceValue as CEa).MaxWhValue = MAXIMUM_WH_VALUE;
        }
    }
}
