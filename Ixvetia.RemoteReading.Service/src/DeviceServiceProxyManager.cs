/*
 * Supplies ProxyManager with a device service client built from the frontal device service
 * endpoint; CallMethod retargets it to the manager's IP.
 */
namespace Ixvetia.RemoteReading.Service
{
    using Rennetix.WCFClient.Base;
    using Ixvetia.RemoteReading.Client;
    using Ixvetia.RemoteReading.Contract;

    public class DeviceServiceProxyManager : ProxyManager<IDeviceService>
    {
        public DeviceServiceProxyManager(string ip) : base(ip)
        {
        }

        public override WcfClientBase<IDeviceService> CreateClient()
        {
            return new DeviceServiceClient(Environment.API_FRONTAL_DEVICE_SERVICE_END_POINT);
        }
    }
}
