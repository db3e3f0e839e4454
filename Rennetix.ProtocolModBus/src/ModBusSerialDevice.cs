/*
 * Modbus device on a serial line: the constructor asks the serial driver manager for a
 * ModBusSerialDriver built from the device's driver configuration, and GetEmptyDeviceConfig gives
 * blank Modbus protocol and serial driver settings.
 */
using Rennetix.Device;
using Rennetix.DriverSerial;
using Rennetix.Protocol;

namespace Rennetix.ProtocolModBus
{
    public class ModBusSerialDevice : ModBusDevice
    {
        public ModBusSerialDevice( DeviceConfig deviceCfg ) : 
                base( DriverSerialMgr.Instance.GetDriver( deviceCfg.DriverConfig , typeof( ModBusSerialDriver ) ) , deviceCfg.ProtoConfig )
        {
        }

        public static DeviceConfig GetEmptyDeviceConfig()
        {
            DeviceConfig devCfg = new DeviceConfig();

            devCfg.ProtoConfig = new ProtocolModBusCfg();

            devCfg.DriverConfig = new DriverSerialCfg();

            return devCfg;
        }
    }
}
