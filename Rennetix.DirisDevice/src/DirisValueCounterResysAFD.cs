using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Holds the counter configuration data received from device
    /// </summary>
    public class DirisValueCounterResysAFD : DeviceValue
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueCounterResysAFD()
        {
            // The counter is read as a single 32-bit value across two Modbus registers.
            m_serviceValue = new CCounter();
            m_protoValue = new TwoWordsModBusValue();
        }
        #endregion //End of Constructors

        /// <summary>
        /// Copies the protocol value to the service value
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CCounter).CounterValue = (m_protoValue as TwoWordsModBusValue).IntValue;
        }
    }
}
