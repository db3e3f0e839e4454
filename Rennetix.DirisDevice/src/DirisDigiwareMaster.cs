/*
 * Modbus device types for a Diris Digiware master, which hands its services to the slaves that
 * refer to it. The shared class delegates slave lookup and service copying to a DigiwareMaster
 * helper created in its constructor. The three subclasses differ only in the driver they take from
 * the TCP or serial driver manager and in the empty configuration they return.
 */
namespace Rennetix.DirisDevice
{
    using System.Collections.Generic;

    using Rennetix.Device;
    using Rennetix.Driver;
    using Rennetix.DriverEther;
    using Rennetix.DriverSerial;
    using Rennetix.Protocol;
    using Rennetix.ProtocolModBus;

    public class DirisDigiwareMaster : ModBusDevice, IMasterDevice
    {
        public DigiwareMaster Master { get; private set; }

        public DirisDigiwareMaster(Driver driver, ProtoCfg protoCfg)
            : base(driver, protoCfg)
        {
            this.Master = new DigiwareMaster();
        }

        public List<BaseDevice> GetSlavesDevices(List<BaseDevice> deviceList)
        {
            return this.Master.GetSlavesDevices(this, deviceList);
        }

        /// <summary>
        /// The master's own services are loaded first, because slaves receive copies of whatever
        /// the master holds at that point. Passing force false leaves already merged slaves
        /// untouched.
        /// </summary>
        public override void LoadServices(List<BaseDevice> deviceList)
        {
            // Add services defined in device.xml
            base.LoadServices(null);

            // Add services defined in foundInfo.xml
            this.Master.LoadServices(this, deviceList, false);
        }

        /// <summary>
        /// After a version change the services are reloaded, so with force true every slave is
        /// given the master's services again.
        /// </summary>
        protected override void OnVersionChanged(int version, List<BaseDevice> deviceList)
        {
            base.OnVersionChanged(version, deviceList);

            // Load services using new foundInfo.xml
            this.Master.LoadServices(this, deviceList, true);
        }
    }

    public class DirisDigiwareMasterRTUTcpDevice : DirisDigiwareMaster
    {
        public DirisDigiwareMasterRTUTcpDevice(DeviceConfig deviceCfg)
            : base(DriverTcpMgr.Instance.GetDriver(deviceCfg.DriverConfig as DriverEtherCfg, typeof(ModBusRTUTcpDriver)), deviceCfg.ProtoConfig)
        {
        }

        /// <summary>
        /// Each empty configuration comes from the plain Modbus device type of the same transport.
        /// </summary>
        public static DeviceConfig GetEmptyDeviceConfig()
        {
            return ModBusRTUTcpDevice.GetEmptyDeviceConfig();
        }
    }

    public class DirisDigiwareMasterSerialDevice : DirisDigiwareMaster
    {
        public DirisDigiwareMasterSerialDevice(DeviceConfig deviceCfg)
            : base(DriverSerialMgr.Instance.GetDriver(deviceCfg.DriverConfig, typeof(ModBusSerialDriver)), deviceCfg.ProtoConfig)
        {
        }

        public static DeviceConfig GetEmptyDeviceConfig()
        {
            return ModBusSerialDevice.GetEmptyDeviceConfig();
        }
    }

    public class DirisDigiwareMasterTcpDevice : DirisDigiwareMaster
    {
        public DirisDigiwareMasterTcpDevice(DeviceConfig deviceCfg)
            : base(DriverTcpMgr.Instance.GetDriver(deviceCfg.DriverConfig as DriverEtherCfg, typeof(ModBusTcpDriver)), deviceCfg.ProtoConfig)
        {
        }

        public static DeviceConfig GetEmptyDeviceConfig()
        {
            return ModBusTcpDevice.GetEmptyDeviceConfig();
        }
    }
}
