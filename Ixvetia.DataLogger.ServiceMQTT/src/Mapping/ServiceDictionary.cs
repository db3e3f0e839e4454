/*
 * Holds two string maps, one from service ids to names and one back.
 */
using System.Collections.Generic;

namespace Ixvetia.DataLogger.ServiceMQTT.Mapping
{
    public class ServiceDictionary
    {
        public Dictionary<string, string> idToName { get; set; }
        public Dictionary<string, string> nameToId { get; set; }
}
}
