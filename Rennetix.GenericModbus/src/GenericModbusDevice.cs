using Rennetix.Device;
using Rennetix.Driver;
using Rennetix.Protocol;

namespace Rennetix.GenericModbus
{
    /// <summary>
    /// Abstract class and factory for an Modbus device
    /// </summary>
    public abstract class GenericModbusDevice : BaseDevice
    {
        /// <summary>
        /// Protected constructor
        /// </summary>
        /// <param name="driver"></param>
        /// <param name="protoCfg"></param>
        protected GenericModbusDevice(Driver.Driver driver, ProtoCfg protoCfg) : base(new ProtocolGenericModBus(driver, protoCfg))
        {

        }
    }
}
