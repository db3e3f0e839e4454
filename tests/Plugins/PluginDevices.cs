using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.Manager;
using Rennetix.Modules;
using Rennetix.Modules.Cache;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.Tests.Plugins
{
    /// <summary>
    /// Stands in for the concentrator's cache (part 008, not built yet): the protocols hand what
    /// they read to the device's service and read its value back, as DfltCache does through the
    /// device list.
    /// </summary>
    internal class DeviceCache : ICache
    {
        private readonly List<BaseDevice> _devices = new List<BaseDevice>();

        public static readonly DeviceCache Instance = new DeviceCache();

        public void Add(BaseDevice device)
        {
            lock (_devices) _devices.Add(device);
        }

        private IService Find(string device, string service, object param)
        {
            lock (_devices) return _devices.Find(d => d.Name == device)?.FindService(service, param, true);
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

    internal static class PluginDevices
    {
        /// <summary>
        /// SingManager fills its cache only from the concentrator's assembly (IocCreate), and each
        /// protocol takes the cache when it is built: so this runs before a device is built.
        /// </summary>
        public static void InstallCache()
        {
            typeof(SingManager).GetField("m_cache", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SingManager.Instance, DeviceCache.Instance);
        }

        /// <summary>A Modbus TCP device configuration pointing at a slave on 127.0.0.1.</summary>
        public static DeviceConfig ModbusTcp(string name, int port)
        {
            InstallCache();
            var cfg = ModBusTcpDevice.GetEmptyDeviceConfig();
            cfg.Name = name;
            cfg.TypeName = name + "_V1";
            ((DriverEtherCfg)cfg.DriverConfig).IpAddress = "127.0.0.1";
            ((DriverEtherCfg)cfg.DriverConfig).Port = port;
            ((ProtocolModBusCfg)cfg.ProtoConfig).SlaveAddr = 1;
            return cfg;
        }

        /// <summary>
        /// As the concentrator adds a device: names and definition file first, then its services.
        /// </summary>
        public static T Load<T>(T device, DeviceConfig cfg, string servicesXml) where T : BaseDevice
        {
            DeviceCache.Instance.Add(device);
            string file = Path.Combine(Path.GetTempPath(), "services-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<Services>" + servicesXml + "</Services>");
            try
            {
                device.Name = cfg.Name;
                device.TypeName = cfg.TypeName;
                device.DisplayName = cfg.Name;
                device.ServiceDescriptionFile = file;
                device.LoadServices(new List<BaseDevice> { device });
            }
            finally
            {
                File.Delete(file);
            }
            return device;
        }
    }
}
