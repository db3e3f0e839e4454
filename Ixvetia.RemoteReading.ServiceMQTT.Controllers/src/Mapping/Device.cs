using System.Collections.Generic;
using Ixvetia.Framework.MQTT;

namespace Ixvetia.RemoteReading.ServiceMQTT.Mapping
{
    /// <summary>
    /// A device type known by number: the entries of device-mapping.json (beside the program),
    /// read once, giving the device type name for each number a client may send instead.
    /// </summary>
    internal class Device
    {
        private const string MappingFile = "device-mapping.json";

        private static List<Device> s_list;

        public int Id { get; set; }

        public string Type { get; set; }

        public static List<Device> List
        {
            get
            {
                return s_list ?? (s_list = JsonSerializer.DeserializeFile<List<Device>>(MappingFile) ?? new List<Device>());
            }
        }
    }
}
