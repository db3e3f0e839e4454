using System;
using System.Collections.Generic;
using System.Reflection;
using Rennetix.Manager;
using Rennetix.Modules;
using Rennetix.Modules.Cache;
using Rennetix.Services;

namespace Rennetix.Tests.Protocols
{
    /// <summary>
    /// Stands in for the concentrator's cache (not yet built): a protocol hands what it read to the
    /// service's protocol value, and reads back the service value, both by service name. Installed
    /// as the service manager's cache, where the protocols take it from when they are built.
    /// </summary>
    internal class ServiceCache : ICache
    {
        private readonly Dictionary<string, KeyValuePair<IProtoValue, Func<CValue>>> _services = new Dictionary<string, KeyValuePair<IProtoValue, Func<CValue>>>();

        public static ServiceCache Install()
        {
            var cache = new ServiceCache();
            typeof(SingManager).GetField("m_cache", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SingManager.Instance, cache);
            return cache;
        }

        /// <summary>A service of a device: its protocol value, and how its device value shows it.</summary>
        public void Add(string serviceName, IProtoValue protoValue, Func<CValue> serviceValue)
        {
            _services[serviceName] = new KeyValuePair<IProtoValue, Func<CValue>>(protoValue, serviceValue);
        }

        public void UpdateService(string device_name, string serviceName, object new_value, object cacheParam = null)
        {
            if (_services.TryGetValue(serviceName, out var service))
                service.Key.UpdateWith(new_value);
        }

        public CValue ReadService(string device_name, string serviceName, object param)
        {
            return _services.TryGetValue(serviceName, out var service) ? service.Value() : null;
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
