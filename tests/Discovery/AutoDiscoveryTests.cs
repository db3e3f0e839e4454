using System;
using System.IO;
using System.Linq;
using Ixvetia.DiscoveryService;
using Ixvetia.Framework.Extension;
using SsdpDevice;
using Xunit;

namespace Rennetix.Tests.Discovery
{
    /// <summary>
    /// The discovery manager's search, run in an application domain whose configuration makes the
    /// search wait short, with the SSDP device stand-in up on 127.0.0.1.
    /// </summary>
    public class AutoDiscoveryTests : IDisposable
    {
        /// <summary>
        /// Written by the constructor and deleted by Dispose; xUnit makes a new instance for each
        /// test.
        /// </summary>
        private readonly string _config = Path.Combine(Path.GetTempPath(), "discovery-" + Guid.NewGuid().ToString("N") + ".config");

        public AutoDiscoveryTests()
        {
            // appSettings read by the discovery manager inside the new domain.
            File.WriteAllText(_config, "<configuration><appSettings>" +
                                       "<add key=\"Discovery.DueTime\" value=\"3600\" /><add key=\"Discovery.Period\" value=\"3600\" />" +
                                       "<add key=\"Discovery.SearchWaitTime\" value=\"2\" /><add key=\"Discovery.CacheTime\" value=\"10\" />" +
                                       "</appSettings></configuration>");
        }

        public void Dispose()
        {
            File.Delete(_config);
        }

        [Fact]
        public void SearchFindsTheGatewayAndTheDeviceBehindIt()
        {
            // The same base directory lets the new domain load the test assemblies and device.xml,
            // and ConfigurationFile makes its configuration the temporary file.
            AppDomain domain = AppDomain.CreateDomain("discovery", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = _config });
            try
            {
                // The object lives in the new domain; the call goes through a proxy, and the
                // returned string array is copied back.
                var search = (Search)domain.CreateInstanceAndUnwrap(typeof(Search).Assembly.FullName, typeof(Search).FullName);

                // Each line is uuid, NetID, friendly name, model number, device type, IP address
                // and Modbus address, joined by spaces; the device behind the gateway reports
                // 0.0.0.0.
                Assert.Equal(new[]
                {
                    "0b6f3c2e-5a41-4e0c-9d2f-000000000001 GW-0001 Gateway stand-in 1 Gateway 127.0.0.1 255",
                    "0b6f3c2e-5a41-4e0c-9d2f-000000000005 PM-0005 Meter stand-in 2 PowerMeter 0.0.0.0 5",
                }, search.Run(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.xml"))));
            }
            finally
            {
                // Unloading also ends anything the manager left running in that domain.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void SearchKeepsADeviceWithItsOwnAddressUnderTheGatewayThatReportsIt()
        {
            AppDomain domain = AppDomain.CreateDomain("discovery", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = _config });
            try
            {
                var search = (Search)domain.CreateInstanceAndUnwrap(typeof(Search).Assembly.FullName, typeof(Search).FullName);
                string description = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.xml"))
                    .Replace("<ixvetia:IPaddress>0.0.0.0</ixvetia:IPaddress>", "<ixvetia:IPaddress>10.0.0.7</ixvetia:IPaddress>");

                Assert.Equal(new[]
                {
                    "0b6f3c2e-5a41-4e0c-9d2f-000000000001 GW-0001 Gateway stand-in 1 Gateway 127.0.0.1 255",
                    "0b6f3c2e-5a41-4e0c-9d2f-000000000005 PM-0005 Meter stand-in 2 PowerMeter 10.0.0.7 5",
                }, search.Run(description));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Derives from MarshalByRefObject, so CreateInstanceAndUnwrap runs it in the domain that
        /// created it.
        /// </summary>
        public class Search : MarshalByRefObject
        {
            public string[] Run(string description)
            {
                var device = new DeviceStandIn(description, 18931);
                // The working folder is changed below and restored in finally.
                string folder = Environment.CurrentDirectory;
                device.Start();
                try
                {
                    // The device type mapping is read from the working folder.
                    Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    // The tree is read only once Start and Stop have returned.
                    AutoDiscoveryManager.Instance.Start();
                    AutoDiscoveryManager.Instance.Stop();

                    // Descendants walks the tree through Child, so a gateway's line comes before
                    // the device it reports.
                    return AutoDiscoveryManager.Instance.AutoDiscoveryDevices.Descendants(item => item.Child)
                        .Select(item => $"{item.Uuid} {item.NetID} {item.FriendlyName} {item.ModelNumber} {item.DeviceType} {item.AddressIP} {item.AddressModbus}")
                        .ToArray();
                }
                finally
                {
                    Environment.CurrentDirectory = folder;
                    device.Stop();
                }
            }
        }
    }
}
