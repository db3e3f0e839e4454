/*
 * Turns a one-word frequency register into the nominal frequency of the service value.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDFreqNominal : DeviceValue
    {
        public DirisValuePMDFreqNominal()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CFreqNominal();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Only 1 means 60 Hz; 0 and every other value give 50 Hz.
            if ((int)(m_protoValue as OneWordModBusValue).SingleValue == 1)
                (m_serviceValue as CFreqNominal).NominalFrequency = NominalB30Frequency.FREQUENCY_60;
            else
                (m_serviceValue as CFreqNominal).NominalFrequency = NominalB30Frequency.FREQUENCY_50;
        }
    }
}
