using System.Collections.Generic;
using System.Reflection;
using Rennetix.Device;
using Rennetix.Manager;
using Rennetix.Modules;
using Rennetix.Modules.Cache;
using Rennetix.Services;

namespace Rennetix.Tests.Diris
{
    /// <summary>
    /// Stands in for the concentrator's cache (not yet built), as it works: what a protocol or a
    /// device value hands over for a device's service goes to that service, and a read gives the
    /// service's value. Installed as the service manager's cache, where the protocols take it from.
    /// </summary>
    internal class DeviceCache : ICache
    {
        private readonly Dictionary<string, BaseDevice> _devices = new Dictionary<string, BaseDevice>();

        public static DeviceCache Install()
        {
            var cache = new DeviceCache();
            typeof(SingManager).GetField("m_cache", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SingManager.Instance, cache);
            return cache;
        }

        public void Add(BaseDevice device)
        {
            _devices[device.Name] = device;
        }

        private IService Find(string deviceName, string serviceName, object param)
        {
            return _devices.TryGetValue(deviceName, out var device) ? device.FindService(serviceName, param, false) : null;
        }

        public void UpdateService(string device_name, string serviceName, object new_value, object cacheParam = null)
        {
            Find(device_name, serviceName, cacheParam)?.UpdateServiceWith(new_value, cacheParam);
        }

        public CValue ReadService(string device_name, string serviceName, object param)
        {
            return Find(device_name, serviceName, param)?.GetServiceValue(param);
        }

        public event ServiceUpdatedEvt ServiceUpdatedEvt { add { } remove { } }
        public void BeforeStart() { }
        public void AfterStart() { }
        public void BeforeStop() { }
        public void AfterStop() { }
        public void OnDeviceAdded(string deviceName) { }
        public void OnDeviceRemoved(string deviceName) { }
    }
}
