// Stand-in for the Rssdp library (not served): a vendor element of a device description.
namespace Rssdp
{
    public class SsdpDeviceProperty
    {
        /// <summary>
        /// The element's prefix and local name joined by a dot, e.g. "ixvetia.port".
        /// </summary>
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
