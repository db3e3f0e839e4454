// Stand-in for a device found by SSDP: answers M-SEARCH for its search target on the loopback
// interface and serves its description XML over HTTP on 127.0.0.1.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace SsdpDevice
{
    public class DeviceStandIn
    {
        public const string SearchTarget = "upnp:ixvetiadevice";
        private static readonly IPAddress MulticastGroup = IPAddress.Parse("239.255.255.250");

        private readonly byte[] _description;
        private readonly string _location;
        private readonly string _usn;
        private HttpListener _http;
        private UdpClient _ssdp;

        /// <summary>
        /// The description is served at http://127.0.0.1:port/device.xml; port 80 is where a
        /// search of one address looks.
        /// </summary>
        public DeviceStandIn(string descriptionXml, int httpPort = 80)
        {
            _description = Encoding.UTF8.GetBytes(descriptionXml);
            _location = $"http://127.0.0.1:{httpPort}/device.xml";
            XNamespace upnp = "urn:schemas-upnp-org:device-1-0";
            _usn = $"{XDocument.Parse(descriptionXml).Root.Element(upnp + "device").Element(upnp + "UDN").Value.Trim()}::{SearchTarget}";
        }

        public void Start()
        {
            _http = new HttpListener();
            _http.Prefixes.Add(_location.Substring(0, _location.LastIndexOf('/') + 1));
            _http.Start();
            new Thread(ServeDescription) { IsBackground = true }.Start();

            _ssdp = new UdpClient { ExclusiveAddressUse = false };
            _ssdp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _ssdp.Client.Bind(new IPEndPoint(IPAddress.Any, 1900));
            _ssdp.JoinMulticastGroup(MulticastGroup, IPAddress.Loopback);
            new Thread(AnswerSearches) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _ssdp?.Close();
            _http?.Close();
        }

        private void ServeDescription()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = _http.GetContext();
                    if (context.Request.Url.AbsolutePath == "/device.xml")
                    {
                        context.Response.ContentType = "text/xml";
                        context.Response.OutputStream.Write(_description, 0, _description.Length);
                    }
                    else
                    {
                        context.Response.StatusCode = 404;
                    }
                    context.Response.Close();
                }
            }
            catch (Exception) when (!_http.IsListening)
            {
            }
        }

        /// <summary>
        /// Answers, unicast to the sender, each M-SEARCH whose ST is this device's target or ssdp:all.
        /// </summary>
        private void AnswerSearches()
        {
            try
            {
                while (true)
                {
                    var sender = new IPEndPoint(IPAddress.Any, 0);
                    string request = Encoding.UTF8.GetString(_ssdp.Receive(ref sender));
                    if (!request.StartsWith("M-SEARCH", StringComparison.OrdinalIgnoreCase))
                        continue;

                    string st = null;
                    foreach (string line in request.Split(new[] { "\r\n" }, StringSplitOptions.None))
                        if (line.StartsWith("ST:", StringComparison.OrdinalIgnoreCase))
                            st = line.Substring(3).Trim();

                    if (st == SearchTarget || st == "ssdp:all")
                    {
                        byte[] response = Encoding.UTF8.GetBytes($"HTTP/1.1 200 OK\r\nCACHE-CONTROL: max-age=1800\r\nEXT:\r\nLOCATION: {_location}\r\n" +
                                                                 $"SERVER: Mono/6.8 UPnP/1.0 SsdpDevice/1.0\r\nST: {SearchTarget}\r\nUSN: {_usn}\r\n\r\n");
                        _ssdp.Send(response, response.Length, sender);
                    }
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (SocketException)
            {
            }
        }
    }
}
