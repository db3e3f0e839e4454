/*
 * Finds the master of a Digiware slave and copies the master's services into the slave. The
 * slave's master address is read from its IDigiwareMasterAddress service. A master is a device on
 * the same driver whose Modbus slave address, as text, equals that address. Subclasses decide what
 * the same driver means: the same IP address for Ethernet, or the same port for serial.
 */
namespace Rennetix.DirisDevice
{
    using System.Collections.Generic;
    using System.Linq;

    using Rennetix.Device;
    using Rennetix.DriverEther;
    using Rennetix.DriverSerial;
    using Rennetix.Modules;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;

    public abstract class DigiwareSlave
    {
        /// <summary>
        /// This is true after a successful copy from a master and false when LoadServices finds
        /// none; the slave device reads it to decide whether to retry.
        /// </summary>
        public bool AreMasterServicesMerged { get; set; }

        protected abstract bool IsSameDriver(BaseDevice device1, BaseDevice device2);

        private string GetJbusAddress(BaseDevice slaveDevice)
        {
            // The address stays empty when the service is missing or the forced read fails, which
            // makes GetMasterDevice return null.
            string jbusAddress = string.Empty;
            IService digiwareMasterAddrService = slaveDevice.Services.FindService("IDigiwareMasterAddress", null, true);

            // Retrieve JBus address
            if (digiwareMasterAddrService != null)
            {
                ICmdResult jbusAddressResult = digiwareMasterAddrService.ReadServiceForced(slaveDevice.Name, null, true);
                if (jbusAddressResult.Success)
                {
                    jbusAddress = jbusAddressResult.Value.ToFormattedString();
                }
            }

            return jbusAddress;
        }

        public BaseDevice GetMasterDevice(BaseDevice slaveDevice, List<BaseDevice> deviceList)
        {
            BaseDevice masterDevice = null;
            // For example, an address read as "5" selects the first device on the same driver
            // whose SlaveAddr is 5. Devices whose protocol config is not Modbus compare as null
            // and never match.
            string jbusAddress = this.GetJbusAddress(slaveDevice);

            // Find Diris Digiware master device using JBus address
            if (!string.IsNullOrEmpty(jbusAddress))
            {
                // Get first device sharing the same driver
                masterDevice = deviceList.FirstOrDefault(d => this.IsSameDriver(d, slaveDevice) && (d.DeviceConfig.ProtoConfig as ProtocolModBusCfg)?.SlaveAddr.ToString() == jbusAddress);
            }

            return masterDevice;
        }

        public bool IsMaster(BaseDevice master, BaseDevice slave)
        {
            string jbusAddress = this.GetJbusAddress(slave);

            // The slave's address service is read again on every call, so testing many candidates
            // costs one forced read each.
            return this.IsSameDriver(master, slave) && (master.DeviceConfig.ProtoConfig as ProtocolModBusCfg).SlaveAddr.ToString() == jbusAddress;
        }

        public void LoadServices(BaseDevice device, List<BaseDevice> deviceList)
        {
            // The master is found through the device's own ISlaveDevice implementation, which
            // calls back into this helper.
            BaseDevice master = (device as ISlaveDevice).GetMasterDevice(deviceList);
            if (master != null)
            {
                // Copy master's services to current slave
                foreach (IService toCopy in master.Services.Values)
                {
                    device.Services.AddService(toCopy);
                }

                this.AreMasterServicesMerged = true;
            }
            else
            {
                this.AreMasterServicesMerged = false;
            }
        }
    }

    internal class DigiwareSlaveEthernet : DigiwareSlave
    {
        protected override bool IsSameDriver(BaseDevice device1, BaseDevice device2)
        {
            // Only the IP address is compared, so the port plays no part.
            return (device1.DeviceConfig.DriverConfig as DriverEtherCfg)?.IpEndPoint.Address.ToString() == (device2.DeviceConfig.DriverConfig as DriverEtherCfg)?.IpEndPoint.Address.ToString();
        }
    }

    internal class DigiwareSlaveSerial : DigiwareSlave
    {
        protected override bool IsSameDriver(BaseDevice device1, BaseDevice device2)
        {
            // Devices match when their serial configs name the same port.
            return (device1.DeviceConfig.DriverConfig as DriverSerialCfg)?.Port == (device2.DeviceConfig.DriverConfig as DriverSerialCfg)?.Port;
        }
    }
}
