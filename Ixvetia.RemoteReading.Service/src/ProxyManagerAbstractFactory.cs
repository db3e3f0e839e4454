/*
 * Builds proxy managers for the four service types by reflection. The target is either a given IP
 * or the address of the site a device belongs to, looked up through the configuration service. Any
 * lookup problem yields a manager with a null IP, which ProxyManager.CallMethod treats as local.
 */
namespace Ixvetia.RemoteReading.Service
{
    using log4net;
    using Rennetix.ConfigBothSidesItf;
    using Rennetix.ConfigBothSidesItf.BrowseElt;
    using Rennetix.ConfigClient;
    using Rennetix.Model.Base;
    using System;
    using System.Linq;
    
    public static class ProxyManagerAbstractFactory
    {
        public static ProxyManagerFactory<DeviceManagementProxyManager> CreateDeviceManagementClientFactory()
        {
            return new ProxyManagerFactory<DeviceManagementProxyManager>();
        }

        public static ProxyManagerFactory<DeviceServiceProxyManager> CreateDeviceServiceClientFactory()
        {
            return new ProxyManagerFactory<DeviceServiceProxyManager>();
        }

        public static ProxyManagerFactory<SchedulerServiceProxyManager> CreateSchedulerClientFactory()
        {
            return new ProxyManagerFactory<SchedulerServiceProxyManager>();
        }

        public static ProxyManagerFactory<AuthenticationServiceProxyManager> CreateAuthenticationClientFactory()
        {
            return new ProxyManagerFactory<AuthenticationServiceProxyManager>();
        }
    }

    /// <summary>
    /// Abstarct factory for singleton proxy managers
    /// </summary>
    public class ProxyManagerFactory<T>
    {
        private static readonly ILog s_logger = LogManager.GetLogger(typeof(ProxyManagerFactory<T>));

        public T CreateProxyManager(string ip)
        {
            // Activator needs T to have a public constructor that takes one string; otherwise the
            // call throws at run time.
            return (T)Activator.CreateInstance(typeof(T), ip);
        }

        public T CreateProxyManagerFromDeviceId(string deviceId)
        {
            try
            {
                s_logger.DebugFormat("Trying to get ip from device {0}", deviceId);
                using (var w_configClient = new Rennetix.ConfigClient.Client(Environment.API_CONFIG_END_POINT))
                {
                    var w_configProxy = w_configClient.Contract;
                    var w_rasList = w_configProxy.BrowseElt(new BrowseEltDevice()
                    {
                        DeviceId = deviceId
                    }).Cast<DeviceModelBase>().ToList();
                    // Exactly one matching device is required. None or several are logged and fall
                    // through to the null-IP manager.
                    if (w_rasList.Count == 0)
                        s_logger.WarnFormat("Device not found : {0}", deviceId);
                    else if (w_rasList.Count > 1)
                        s_logger.WarnFormat("Too many entries in Device Table for the device {0}. Unable to choose the entry", deviceId);
                    else
                    {
                        // The manager targets the IP address of the site that the device belongs
                        // to.
                        return (T)Activator.CreateInstance(typeof(T), w_rasList[0].Site.IpAddress);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from the lookup are logged, not rethrown, and also end in the null-IP
                // manager.
                s_logger.ErrorFormat("CreateProxyManagerFromDeviceId : Error while trying to get the device with id {0}. Error : {1}", deviceId, e.ToString());
            }
            // Wrapping null in an array passes it as the single constructor argument. A bare null
            // would be read as a null argument list, and Activator would then look for a
            // parameterless constructor.
            return (T)Activator.CreateInstance(typeof(T), new object[] { null });
        }
    }
}
