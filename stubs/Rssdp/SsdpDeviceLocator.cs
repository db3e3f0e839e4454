// Stand-in for the Rssdp library (not served): searches for SSDP devices from one local address.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Rssdp
{
    /// <summary>
    /// The Rssdp locator also keeps a cache of devices it has found and raises DeviceAvailable and
    /// DeviceUnavailable events. This stub has neither, and each search returns only the answers
    /// gathered during its own wait.
    /// </summary>
    public class SsdpDeviceLocator
    {
        private static readonly IPEndPoint MulticastEndPoint = new IPEndPoint(IPAddress.Parse("239.255.255.250"), 1900);

        public SsdpDeviceLocator(string localAddress)
        {
            LocalAddress = localAddress;
        }

        public string LocalAddress { get; }

        /// <summary>
        /// Sends an M-SEARCH for the search target to the SSDP group through the local address, and
        /// unicast to port 1900 of that address, then gathers the answers that arrive within the
        /// wait time, one per description location.
        /// </summary>
        public Task<IEnumerable<DiscoveredSsdpDevice>> SearchAsync(string searchTarget, TimeSpan searchWaitTime)
        {
            return Task.Run(() => Search(searchTarget, searchWaitTime));
        }

        private IEnumerable<DiscoveredSsdpDevice> Search(string searchTarget, TimeSpan searchWaitTime)
        {
            var found = new Dictionary<Uri, DiscoveredSsdpDevice>();
            IPAddress local = IPAddress.Parse(LocalAddress);

            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                socket.Bind(new IPEndPoint(local, 0));
                socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, local.GetAddressBytes());
                socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 4);

                byte[] request = Encoding.ASCII.GetBytes("M-SEARCH * HTTP/1.1\r\nHOST: 239.255.255.250:1900\r\nMAN: \"ssdp:discover\"\r\n" +
                                                         $"MX: {Math.Max(1, (int)searchWaitTime.TotalSeconds)}\r\nST: {searchTarget}\r\n\r\n");
                socket.SendTo(request, MulticastEndPoint);
                socket.SendTo(request, new IPEndPoint(local, 1900));

                var buffer = new byte[8192];
                DateTime end = DateTime.UtcNow + searchWaitTime;
                for (double left; (left = (end - DateTime.UtcNow).TotalMilliseconds) > 0;)
                {
                    if (!socket.Poll((int)Math.Min(left * 1000, int.MaxValue), SelectMode.SelectRead))
                        break;

                    EndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                    int length = socket.ReceiveFrom(buffer, ref sender);
                    DiscoveredSsdpDevice device = Parse(Encoding.UTF8.GetString(buffer, 0, length), searchTarget);
                    if (device != null)
                        found[device.DescriptionLocation] = device;
                }
            }

            return found.Values.ToList();
        }

        /// <summary>
        /// A "200 OK" answer for the search target (or any target when searching ssdp:all) with a
        /// location; anything else gives null.
        /// </summary>
        private static DiscoveredSsdpDevice Parse(string response, string searchTarget)
        {
            string[] lines = response.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            if (!lines[0].StartsWith("HTTP/1.1 200", StringComparison.OrdinalIgnoreCase))
                return null;

            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in lines.Skip(1))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                    headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }

            headers.TryGetValue("ST", out string st);
            if (!headers.TryGetValue("LOCATION", out string location) || !Uri.TryCreate(location, UriKind.Absolute, out Uri uri) ||
                (searchTarget != "ssdp:all" && st != searchTarget))
                return null;

            TimeSpan lifetime = TimeSpan.Zero;
            if (headers.TryGetValue("CACHE-CONTROL", out string cacheControl))
            {
                string maxAge = cacheControl.Split(',').Select(item => item.Trim()).FirstOrDefault(item => item.StartsWith("max-age", StringComparison.OrdinalIgnoreCase));
                if (maxAge != null && int.TryParse(maxAge.Substring(maxAge.IndexOf('=') + 1).Trim(), out int seconds))
                    lifetime = TimeSpan.FromSeconds(seconds);
            }

            return new DiscoveredSsdpDevice { AsAt = DateTimeOffset.Now, CacheLifetime = lifetime, DescriptionLocation = uri };
        }
    }
}
