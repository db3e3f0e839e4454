/*
 * Reads a two-word Modbus register into a CFreq service value, and each update divides the raw
 * number by 100, so a reading of 5000 becomes 50.0 Hz.
 */
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueFreq : Rennetix.Device.DeviceValue
    {
        
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as Rennetix.Services.CFreq).Hz = (m_protoValue as Rennetix.ProtocolModBus.TwoWordsModBusValue).DoubleValue / 100.0;
        }

        public DirisValueFreq()
        {
            m_protoValue = new TwoWordsModBusValue();
            m_serviceValue = new Rennetix.Services.CFreq();
        }
    }
}
