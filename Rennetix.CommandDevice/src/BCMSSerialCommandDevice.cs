/*
 * Builds BCMS command devices that talk over a serial link. The abstract base gets its driver from
 * the DriverSerialMgr singleton, asking for a CommandSerialDriver built from the config's driver
 * settings, and passes the config's protocol settings to CommandDevice. GetEmptyDeviceConfig
 * supplies a DeviceConfig whose protocol and driver parts are fresh ProtocolCommandCfg and
 * DriverSerialCfg objects.
 */
using Rennetix.Device;
using Rennetix.DriverSerial;
using Rennetix.Protocol;
using Rennetix.ProtocolCommand;

namespace Rennetix.CommandDevice
{
    public abstract class BCMSDevice : ProtocolCommand.CommandDevice
    {
        /// <summary>
        /// deviceCfg must be non-null, because its DriverConfig and ProtoConfig are read before the
        /// base constructor runs.
        /// </summary>
        public BCMSDevice(DeviceConfig deviceCfg)
            : base(DriverSerialMgr.Instance.GetDriver(deviceCfg.DriverConfig, typeof(CommandSerialDriver)), deviceCfg.ProtoConfig) { }
    }


    public class BCMSSerialCommandDevice : BCMSDevice
    {
        public BCMSSerialCommandDevice(DeviceConfig deviceCfg)
            : base(deviceCfg) { }

        /// <summary>
        /// The returned config pairs the command protocol config with a serial driver config, the
        /// two types this device's constructor hands on.
        /// </summary>
        public static DeviceConfig GetEmptyDeviceConfig()
        {
            DeviceConfig tmp_Cfg = new DeviceConfig();

            tmp_Cfg.ProtoConfig = new ProtocolCommandCfg();
            tmp_Cfg.DriverConfig = new DriverSerialCfg();

            return tmp_Cfg;
        }
    }
}
