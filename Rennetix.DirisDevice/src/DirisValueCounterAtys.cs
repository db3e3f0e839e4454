/*
 * Exposes a device counter as a service value: one Modbus register word is read into the protocol
 * value, and each update copies it as an int into the CCounter service value.
 */
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
namespace Rennetix.DirisDevice
{
    /// <summary>
    /// 计数器
    /// </summary>
    public class DirisValueCounterAtys : DeviceValue
    {
        public DirisValueCounterAtys() 
        {
            m_serviceValue = new CCounter();

            m_protoValue = new OneWordModBusValue();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CCounter).CounterValue = (int)(m_protoValue as OneWordModBusValue).IntValue;
        }
    }
}
