// Stand-in for the Rssdp library (not served): one answer to a search, and the fetch of its description.
using System;
using System.Net;
using System.Threading.Tasks;

namespace Rssdp
{
    public class DiscoveredSsdpDevice
    {
        public DateTimeOffset AsAt { get; set; }

        public TimeSpan CacheLifetime { get; set; }

        public Uri DescriptionLocation { get; set; }

        /// <summary>
        /// Downloads the description XML from the location (straight, not through a proxy) and
        /// reads the device it describes.
        /// </summary>
        public Task<SsdpDevice> GetDeviceInfo()
        {
            return Task.Run(() =>
            {
                using (var client = new WebClient { Proxy = null })
                {
                    return SsdpDevice.Parse(client.DownloadString(DescriptionLocation));
                }
            });
        }
    }
}
