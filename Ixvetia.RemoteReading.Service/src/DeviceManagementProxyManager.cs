/*
 * Supplies ProxyManager with a device management client built from its frontal endpoint. The IP
 * given to the constructor decides in CallMethod whether a call runs locally or remotely.
 */
namespace Ixvetia.RemoteReading.Service
{
    using Rennetix.WCFClient.Base;
    using Ixvetia.RemoteReading.Client;
    using Ixvetia.RemoteReading.Contract;
    
    public class DeviceManagementProxyManager : ProxyManager<IDeviceManagement>
    {
        public DeviceManagementProxyManager(string ip) : base(ip)
        {
        }

        public override WcfClientBase<IDeviceManagement> CreateClient()
        {
            return new DeviceManagementClient(Environment.API_FRONTAL_DEVICE_MANAGEMENT_END_POINT);
        }
    }
}
