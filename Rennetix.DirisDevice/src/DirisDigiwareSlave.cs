/*
 * Modbus device types for a Diris Digiware slave, which adds its master's services to its own.
 * Finding the master, testing a master and copying services are delegated to a DigiwareSlave
 * helper that each subclass constructor sets. RTU over TCP and TCP use Ethernet matching, and
 * serial uses port matching. The base class has no helper unless Slave is assigned.
 */
namespace Rennetix.DirisDevice
{
    using System.Collections.Generic;

    using Rennetix.Device;
    using Rennetix.Driver;
    using Rennetix.DriverEther;
    using Rennetix.DriverSerial;
    using Rennetix.ProtocolModBus;

    public class DirisDigiwareSlave : ModBusDevice, ISlaveDevice
    {
        public DigiwareSlave Slave { get; set; }

        public DirisDigiwareSlave(Driver driver, Rennetix.Protocol.ProtoCfg protoCfg)
            : base(driver, protoCfg)
        {
        }

        public BaseDevice GetMasterDevice(List<BaseDevice> deviceList)
        {
            return this.Slave.GetMasterDevice(this, deviceList);
        }

        public bool IsMaster(BaseDevice device)
        {
            return this.Slave.IsMaster(device, this);
        }

        /// <summary>
        /// The flag is stored in the helper, so DigiwareMaster.LoadServices and the slave's own
        /// loading set the same value through this property.
        /// </summary>
        public bool AreMasterServicesMerged
        {
            get
            {
                return Slave.AreMasterServicesMerged;
            }
            set
            {
                Slave.AreMasterServicesMerged = value;
            }
        }

        /// <summary>
        /// The slave's own services are loaded first and the master's are added after them. If no
        /// master is found yet, the flag stays false and OnPollingChanged retries.
        /// </summary>
        public override void LoadServices(List<BaseDevice> deviceList = null)
        {
            // Add services defined in device.xml
            base.LoadServices(null);

            // Add services defined in master device
            this.Slave.LoadServices(this, deviceList);
        }

        protected override void OnPollingChanged(bool newState, List<BaseDevice> deviceList)
        {
            base.OnPollingChanged(newState, deviceList);

            // A retry happens only when polling is switched on and only while the master's
            // services are not merged.
            if (newState && !this.AreMasterServicesMerged)
            {
                this.Slave.LoadServices(this, deviceList);
            }
        }
    }

    public class DirisDigiwareSlaveRTUTcpDevice : DirisDigiwareSlave
    {
        public DirisDigiwareSlaveRTUTcpDevice(DeviceConfig deviceCfg)
            : base(DriverTcpMgr.Instance.GetDriver(deviceCfg.DriverConfig as DriverEtherCfg, typeof(ModBusRTUTcpDriver)), deviceCfg.ProtoConfig)
        {
            this.Slave = new DigiwareSlaveEthernet();
        }

        public static DeviceConfig GetEmptyDeviceConfig()
        {
            return ModBusRTUTcpDevice.GetEmptyDeviceConfig();
        }
    }

    public class DirisDigiwareSlaveSerialDevice : DirisDigiwareSlave
    {
        public DirisDigiwareSlaveSerialDevice(DeviceConfig deviceCfg)
            : base(DriverSerialMgr.Instance.GetDriver(deviceCfg.DriverConfig, typeof(ModBusSerialDriver)), deviceCfg.ProtoConfig)
        {
            this.Slave = new DigiwareSlaveSerial();
        }

        public static DeviceConfig GetEmptyDeviceConfig()
        {
            return ModBusSerialDevice.GetEmptyDeviceConfig();
        }
    }

    public class DirisDigiwareSlaveTcpDevice : DirisDigiwareSlave
    {
        public DirisDigiwareSlaveTcpDevice(DeviceConfig deviceCfg)
            : base(DriverTcpMgr.Instance.GetDriver(deviceCfg.DriverConfig as DriverEtherCfg, typeof(ModBusTcpDriver)), deviceCfg.ProtoConfig)
        {
            this.Slave = new DigiwareSlaveEthernet();
        }

        public static DeviceConfig GetEmptyDeviceConfig()
        {
            return ModBusTcpDevice.GetEmptyDeviceConfig();
        }
    }
}
