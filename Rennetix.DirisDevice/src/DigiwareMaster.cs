/*
 * Shares a master device's services with the slave devices that name it as their master.
 * GetSlavesDevices asks each ISlaveDevice whether the given device is its master. LoadServices
 * connects the master's protocol, gets the slaves through IMasterDevice, copies every master
 * service into each one and marks it merged.
 */
namespace Rennetix.DirisDevice
{
    using System.Collections.Generic;
    using System.Linq;

    using Rennetix.Device;
    using Rennetix.Modules;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;

    public class DigiwareMaster
    {
        public List<BaseDevice> GetSlavesDevices(BaseDevice master, List<BaseDevice> deviceList)
        {
            return deviceList.Where(device => device is ISlaveDevice && (device as ISlaveDevice).IsMaster(master)).ToList();
        }

        public void LoadServices(BaseDevice master, List<BaseDevice> deviceList, bool force)
        {
            // Nothing is copied if the connection fails.
            if (master.Protocol.Connect())
            {
                List<BaseDevice> slavesDevice = (master as IMasterDevice).GetSlavesDevices(deviceList);
                // With force false, only slaves not yet merged receive the services; with force
                // true, every slave gets them again.
                if (slavesDevice != null)
                {
                    // Add to all slaves referring to this master master's services (not already added)
                    foreach (DirisDigiwareSlave slave in slavesDevice.Cast<DirisDigiwareSlave>().Where(item => force || !item.AreMasterServicesMerged))
                    {
                        foreach (IService toCopy in master.Services.Values)
                        {
                            slave.Services.AddService(toCopy);
                        }

                        slave.AreMasterServicesMerged = true;
                    }
                }
            }
        }
    }
}
