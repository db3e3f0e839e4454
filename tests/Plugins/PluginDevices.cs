using System;
using System.IO;
using System.Xml.Serialization;
using Rennetix.Concentrator;
using Rennetix.Concentrator.SingDevices;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.Manager;
using Rennetix.ProtocolModBus;

namespace Rennetix.Tests.Plugins
{
    internal static class PluginDevices
    {
        /// <summary>A Modbus TCP device configuration pointing at a slave on 127.0.0.1.</summary>
        public static DeviceConfig ModbusTcp(string name, int port)
        {
            var cfg = ModBusTcpDevice.GetEmptyDeviceConfig();
            cfg.Name = name;
            cfg.TypeName = name + "_V1";
            ((DriverEtherCfg)cfg.DriverConfig).IpAddress = "127.0.0.1";
            ((DriverEtherCfg)cfg.DriverConfig).Port = port;
            ((ProtocolModBusCfg)cfg.ProtoConfig).SlaveAddr = 1;
            return cfg;
        }

        /// <summary>
        /// As the Device Communication service starts: SingManager creates the concentrator's
        /// modules (its DfltCache, which each protocol takes when built), then the concentrator's
        /// device list is loaded from a network file holding the device and a definitions file
        /// naming its class, its type's alarms and its services.
        /// </summary>
        public static T Add<T>(DeviceConfig cfg, string servicesXml, DeviceAlarmsAvailable alarms = null) where T : BaseDevice
        {
            if (SingManager.Instance.CacheMgr == null)
                SingManager.Instance.IocCreate();
            string folder = Path.Combine(Path.GetTempPath(), "rennetix-devices-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var type = new DeviceType { Name = cfg.TypeName, DeviceAlarms = alarms };
                type.Add(new DeviceDefinition(cfg.TypeName, typeof(T).FullName, typeof(T).Assembly.GetName().Name + ".dll", Path.Combine(folder, "Services.xml")));
                var definitions = new DevicesDefinitions();
                definitions.Add(type);
                var network = new ConcDeviceNetwork();
                network.Topology.DevCfgList.Add(cfg);
                File.WriteAllText(Path.Combine(folder, "Services.xml"), "<Services>" + servicesXml + "</Services>");
                Write(Path.Combine(folder, "DevicesDefinitions.xml"), definitions, typeof(DeviceCoupledTrapAlarmAvailable));
                Write(Path.Combine(folder, "Network.xml"), network, cfg.DriverConfig.GetType(), cfg.ProtoConfig.GetType());
                SingDevices.Instance.ClearDeviceList();
                SingDevices.Instance.LoadDeviceConfiguration(Path.Combine(folder, "Network.xml"), Path.Combine(folder, "DevicesDefinitions.xml"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
            return (T)SingDevices.Instance.GetDeviceByName(cfg.Name);
        }

        private static void Write(string file, object value, params Type[] types)
        {
            using (var writer = new StreamWriter(file))
                new XmlSerializer(value.GetType(), types).Serialize(writer, value);
        }
    }
}
