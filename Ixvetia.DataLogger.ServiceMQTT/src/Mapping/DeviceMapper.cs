/*
 * Copies a device record field by field into the model device, either into a new instance or into
 * an existing one. The model's device type is taken from device-mapping.json when an entry's
 * numeric Id, written as a string, equals the source type; otherwise the source string is kept.
 * The mapping table is read once, when DeviceMapping is first used.
 */
using Ixvetia.DataLogger.ServiceMQTT.Model;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.Framework.MQTT;
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.DataLogger.ServiceMQTT.Mapping
{
    using Model = Ixvetia.EnergyServer.Model;

    internal class DeviceMapper : IMapToNew<Device, Model.Device>, IMapToExisting<Device, Model.Device>
    {
        #region IMapToNew<Device, Model.Device> Members

        /// <summary>
        /// A null source returns null instead of an empty device.
        /// </summary>
        public Model.Device Map(Device source)
        {
            Model.Device target = null;
            if (source != null)
            {
                target = new Model.Device();
                Map(source, target);
            }

            return target;
        }

        #endregion
        #region IMapToExisting<Device, Model.Device> Members

        /// <summary>
        /// Both arguments must be non-null, because neither is checked.
        /// </summary>
        public void Map(Device source, Model.Device target)
        {
            target.Id = source.DeviceId;
            target.Name = source.Name;
            // Id and Key both receive the DeviceId.
            target.Key = source.DeviceId;
            target.DeviceType = source.DeviceType;
            target.Disconnected = source.Disconnected;
            target.EndPoint = source.EndPoint;
            target.ProtocolType = source.ProtocolType;
            target.Protocol = source.Protocol;
            // The match is an exact string comparison: a DeviceType of "12" finds the entry with
            // Id 12, but "012" does not.
            DeviceMapping mapping = DeviceMapping.List.FirstOrDefault(item => item.Id.ToString() == source.DeviceType);
            target.DeviceType = mapping != null ? mapping.Type : source.DeviceType;
        }

        #endregion

        internal class DeviceMapping
        {
            #region Static Properties

            public static IReadOnlyList<DeviceMapping> List;

            /// <summary>
            /// This runs on first access to DeviceMapping. If the file read throws, the exception
            /// surfaces as a TypeInitializationException, and the type stays unusable for the rest
            /// of the process.
            /// </summary>
            static DeviceMapping()
            {
                List = JsonSerializer.DeserializeFile<List<DeviceMapping>>("device-mapping.json");
            }

            #endregion

            #region Instance Properties

            public int Id
            {
                get;
                set;
            }

            public string Name
            {
                get;
                set;
            }

            public string Type
            {
                get;
                set;
            }

            #endregion
        }
    }
}
