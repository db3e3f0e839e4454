/*
 * Reports a sensor count read from one Modbus word as a CCount. ReadServiceForced hands the
 * configured frame straight to the protocol, with no availability check first.
 */
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Number of temperature sensors (1 word)
    /// </summary>
    public class DirisValueTemperatureMaxNumber : DeviceValue
    {
        public DirisValueTemperatureMaxNumber()
            : base()
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CCount();
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            return Protocol.ReadServiceForced(s_dev_name, Cfg, null, null);
        }

        /// <summary>
        /// The temperature base class's IsServiceAvailable compares a CCount's Count against the
        /// number of sensors it needs.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CCount).Count = (m_protoValue as OneWordModBusValue).IntValue;
        }
    }
}
