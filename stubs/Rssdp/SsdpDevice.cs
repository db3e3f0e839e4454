// Stand-in for the Rssdp library (not served): a device read from its UPnP description XML.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rssdp
{
    public class SsdpDevice
    {
        private static readonly XNamespace UpnpDevice = "urn:schemas-upnp-org:device-1-0";

        public string Uuid { get; private set; }

        public string SerialNumber { get; private set; }

        public string FriendlyName { get; private set; }

        public string DeviceType { get; private set; }

        public string ModelNumber { get; private set; }

        /// <summary>
        /// The device's elements outside the UPnP namespace.
        /// </summary>
        public List<SsdpDeviceProperty> CustomProperties { get; } = new List<SsdpDeviceProperty>();

        /// <summary>
        /// The embedded devices of the description's deviceList.
        /// </summary>
        public List<SsdpDevice> Devices { get; } = new List<SsdpDevice>();

        internal static SsdpDevice Parse(string descriptionXml)
        {
            return Read(XDocument.Parse(descriptionXml).Root.Element(UpnpDevice + "device"));
        }

        private static SsdpDevice Read(XElement element)
        {
            // Only these five standard fields are read here. The Rssdp device also fills fields
            // such as manufacturer, model name, icons and services, which this stub neither has
            // nor reads.
            var device = new SsdpDevice
            {
                Uuid = ((string)element.Element(UpnpDevice + "UDN"))?.Trim().Replace("uuid:", string.Empty),
                SerialNumber = (string)element.Element(UpnpDevice + "serialNumber"),
                FriendlyName = (string)element.Element(UpnpDevice + "friendlyName"),
                DeviceType = (string)element.Element(UpnpDevice + "deviceType"),
                ModelNumber = (string)element.Element(UpnpDevice + "modelNumber"),
            };

            device.CustomProperties.AddRange(element.Elements().Where(item => item.Name.Namespace != UpnpDevice).Select(item => new SsdpDeviceProperty
            {
                Name = $"{element.GetPrefixOfNamespace(item.Name.Namespace)}.{item.Name.LocalName}",
                Value = item.Value.Trim(),
            }));
            device.Devices.AddRange(element.Elements(UpnpDevice + "deviceList").Elements(UpnpDevice + "device").Select(Read));

            return device;
        }
    }
}
