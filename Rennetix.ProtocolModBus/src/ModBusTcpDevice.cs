/*
 * Builds a Modbus device that uses the native Modbus TCP driver from the TCP driver manager. It
 * passes that driver and the protocol configuration to ModBusDevice.
 */
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.Protocol;

namespace Rennetix.ProtocolModBus
{
    public class ModBusTcpDevice : ModBusDevice
    {
        public ModBusTcpDevice( DeviceConfig deviceCfg ) : 
                base( DriverTcpMgr.Instance.GetDriver( deviceCfg.DriverConfig as DriverEtherCfg , typeof( ModBusTcpDriver ) ) , deviceCfg.ProtoConfig )
        {
        }

        public static DeviceConfig GetEmptyDeviceConfig()
        {
            DeviceConfig devCfg = new DeviceConfig();

            // Unlike the RTU-over-TCP empty configuration, this one sets the slave address to 255
            // and uses the native port constant.
            devCfg.ProtoConfig = new ProtocolModBusCfg();

            (devCfg.ProtoConfig as ProtocolModBusCfg).SlaveAddr = 255;

            devCfg.DriverConfig = new DriverEtherCfg();
            (devCfg.DriverConfig as DriverEtherCfg).Port = ProtocolModBus.IP_PORT_NATIVE;

            return devCfg;
        }
    }
}
