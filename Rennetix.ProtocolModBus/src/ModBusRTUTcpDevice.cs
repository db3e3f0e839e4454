/*
 * Builds a Modbus device that reaches its slave through the RTU-over-TCP driver, taken from the
 * TCP driver manager's instance. The driver and the device's protocol configuration are handed to
 * ModBusDevice, which does the frame and service handling.
 */
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.Protocol;

namespace Rennetix.ProtocolModBus
{
    public class ModBusRTUTcpDevice : ModBusDevice
    {
        /// <summary>
        /// Uses the TCP driver manager with the RTU-over-TCP driver type.
        /// </summary>
        public ModBusRTUTcpDevice( DeviceConfig deviceCfg ) : 
                base( DriverTcpMgr.Instance.GetDriver( deviceCfg.DriverConfig as DriverEtherCfg , typeof( ModBusRTUTcpDriver ) ) , deviceCfg.ProtoConfig )
        {
        }

        /// <summary>
        /// Returns a fresh configuration holding a default Modbus protocol configuration and an
        /// Ethernet driver configuration set to the RTU port constant.
        /// </summary>
        public static DeviceConfig GetEmptyDeviceConfig()
        {
            DeviceConfig devCfg = new DeviceConfig();

            devCfg.ProtoConfig = new ProtocolModBusCfg();

            devCfg.DriverConfig = new DriverEtherCfg();
            (devCfg.DriverConfig as DriverEtherCfg).Port = ProtocolModBus.IP_PORT_RTU;

            return devCfg;
        }
    }
}
