/*
 * Holds a map from string keys to DeviceTypeInfo, read from Config\device-type-mapping.json;
 * Instance creates one copy on first use and returns it afterwards.
 */
using log4net;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;

namespace Ixvetia.DiscoveryService
{
    public class DeviceTypeMapper
    {
        private static DeviceTypeMapper _instance;
        private static ILog _logger = LogManager.GetLogger(typeof(DeviceTypeMapper));

        public DeviceTypeMapper()
        {
            // The path is relative to the working directory; a missing or malformed file throws
            // here and leaves _instance null, so the next access tries again.
            DeviceTypeMapping = JsonConvert.DeserializeObject<Dictionary<string, DeviceTypeInfo>>(File.ReadAllText("Config\\device-type-mapping.json"));

            _logger.Debug("Mapping of device type initialized.");
        }

        public static DeviceTypeMapper Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DeviceTypeMapper();
                return _instance;
            }
        }

        public Dictionary<string, DeviceTypeInfo> DeviceTypeMapping { get; set; }
    }
}
