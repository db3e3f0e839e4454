/*
 * Starts the Config service exe once for the test class, from its own output folder, after
 * deleting its SQLite file so the service builds a new database, and waits until a site browse
 * answers. Every test then reaches that one process only through Add and Browse, each opening a
 * fresh client per call, and checks results by browsing sites, devices or attachments back. The
 * database is not reset between tests, so names, ids and site addresses are made unique per test.
 * A few tests open the database file directly to read its version rows or hold its write lock.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Rennetix.Base.Model;
using Rennetix.ConfigBothSidesItf.BrowseElt;
using Rennetix.ConfigBothSidesItf.CfgElt;
using Rennetix.ConfigClient;
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.Model.Base;
using Rennetix.ProtocolModBus;
using Xunit;

namespace Rennetix.Tests.Config
{
    /// <summary>The Config service exe (Rennetix.ConfigHostAsExe) started beside the tests with no database, until it answers.</summary>
    public sealed class ConfigServiceProcess : IDisposable
    {
        /// <summary>
        /// Found from where the referenced Rennetix.ConfigHostAsExe assembly was loaded; the exe
        /// runs here and keeps its database file here.
        /// </summary>
        public readonly string Folder = Path.GetDirectoryName(typeof(Rennetix.ConfigHostAsExe.Application).Assembly.Location);
        private readonly Process _process;

        public ConfigServiceProcess()
        {
            // Pooled SQLite connections of this process could still hold the file open; clearing
            // the pools first lets the delete remove it, so the service starts with no database.
            SQLiteConnection.ClearAllPools();
            File.Delete(DatabasePath);
            _process = DCS.DeviceCommunicationProcess.StartProgram(Folder, "Rennetix.ConfigHostAsExe.exe");
            // The service is polled with a site browse every 500 ms for up to 60 s; the first
            // browse that answers ends the wait.
            var deadline = DateTime.Now.AddSeconds(60);
            while (true)
            {
                try
                {
                    // The catch filter swallows a failed browse only while time remains and the
                    // process still runs; past the deadline or after the exe has exited, the
                    // exception leaves the constructor and the fixture fails.
                    Browse(new BrowseEltSite());
                    break;
                }
                catch (Exception) when (DateTime.Now < deadline && !_process.HasExited)
                {
                    Thread.Sleep(500);
                }
            }
        }

        public string DatabasePath => Path.Combine(Folder, "Rennetix.Config.sqlite");

        // Mono's net.tcp listener can miss a connection that comes while it turns to accept the next
        // one, and then waits for ever; a short pause before each call keeps out of that window.
        public bool Add(CfgEltBase elt)
        {
            Thread.Sleep(100);
            // The client is disposed after this one call, so no channel stays open between calls.
            using (var client = new Client()) return client.Contract.AddCfgElt(elt);
        }

        public List<ModelBase> Browse(BrowseEltBase elt)
        {
            Thread.Sleep(100);
            using (var client = new Client()) return client.Contract.BrowseElt(elt);
        }

        public void Dispose()
        {
            if (!_process.HasExited) _process.Kill();
            _process.WaitForExit(5000);
        }
    }

    /// <summary>
    /// Jobs of the Config service, from this process through Rennetix.ConfigClient's client. No
    /// Device Communication service runs here: where Rennetix.Config pushes a change to it, the
    /// call fails and the database change stays, as the managers do.
    /// </summary>
    public class ConfigServiceTests : IClassFixture<ConfigServiceProcess>
    {
        private readonly ConfigServiceProcess _service;
        /// <summary>
        /// Eight hex characters of a new GUID; xUnit builds a new instance for each test, so every
        /// test gets its own suffix in the database the whole class shares.
        /// </summary>
        private readonly string _id = Guid.NewGuid().ToString("N").Substring(0, 8);

        public ConfigServiceTests(ConfigServiceProcess service)
        {
            _service = service;
        }

        private SiteModelBase AddSite(string ipAddress)
        {
            Assert.True(_service.Add(new CfgEltSiteAdd { Name = "site-" + _id, IpAddress = ipAddress }));
            // Last, not Single: sites left by earlier tests may share the address, and Single
            // would then throw.
            return _service.Browse(new BrowseEltSite()).Cast<SiteModelBase>().Last(s => s.IpAddress == ipAddress);
        }

        private static DeviceConfig Meter(string ipAddress, byte slave)
        {
            // A Modbus TCP device on port 502 of the given address; only the slave address varies
            // between uses.
            return new DeviceConfig { Name = "meter", TypeName = "GenericModbus_ModBusTCP", DriverConfig = new DriverEtherCfg { IpAddress = ipAddress, Port = 502 }, ProtoConfig = new ProtocolModBusCfg { SlaveAddr = slave } };
        }

        private List<DeviceModelBase> Devices(long siteId)
        {
            return _service.Browse(new BrowseEltDevice { SiteId = siteId }).Cast<DeviceModelBase>().ToList();
        }

        [Fact]
        public void TheFirstStartCreatesTheDatabaseFromTheSeedAndUpgradesItTo12()
        {
            // The fixture deleted the file before the start, so the DBVersion row read here is
            // what the service's first start created and upgraded.
            using (var connection = new SQLiteConnection("Data Source=" + _service.DatabasePath))
            {
                connection.Open();
                using (var reader = new SQLiteCommand("SELECT MajorVersionNumber, MinorVersionNumber FROM DBVersion", connection).ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal(1, reader.GetInt32(0));
                    Assert.Equal(2, reader.GetInt32(1));
                }
                // ExecuteScalar returns COUNT(*) as a boxed long, so it is compared with 0L; a
                // boxed int 0 would not be equal.
                Assert.Equal(0L, new SQLiteCommand("SELECT COUNT(*) FROM AttachDevice", connection).ExecuteScalar());
            }
        }

        [Fact]
        public void ASiteIsAddedUpdatedAndDeleted()
        {
            var site = AddSite("127.0.0.11");

            Assert.True(_service.Add(new CfgEltSiteUpd { Site = new SiteModelBase { SiteId = site.SiteId, Name = "moved", IpAddress = "127.0.0.12" } }));
            Assert.Equal("127.0.0.12", _service.Browse(new BrowseEltSite()).Cast<SiteModelBase>().Single(s => s.SiteId == site.SiteId).IpAddress);

            Assert.True(_service.Add(new CfgEltSiteDel { SiteId = site.SiteId }));
            Assert.DoesNotContain(_service.Browse(new BrowseEltSite()).Cast<SiteModelBase>(), s => s.SiteId == site.SiteId);
            // Deleting a site that is already gone returns false.
            Assert.False(_service.Add(new CfgEltSiteDel { SiteId = site.SiteId }));
        }

        [Fact]
        public void ADeviceIsAddedToASiteBrowsedUpdatedAndDeleted()
        {
            var site = AddSite("127.0.0.1");
            Assert.True(_service.Add(new CfgEltDeviceAdd { SiteId = site.SiteId, DeviceId = "meter-" + _id, DeviceName = "Meter", GroupName = "G1", DCSConfig = Meter("127.0.0.1", 3) }));

            var device = Devices(site.SiteId).Single();
            Assert.Equal("meter-" + _id, device.DeviceId);
            Assert.Equal("G1", device.GroupName);
            Assert.Equal("GenericModbus_ModBusTCP", device.DCSConfig.TypeName);
            // The driver and protocol configs come back as their concrete types, so the casts read
            // the port and slave address saved by the add.
            Assert.Equal(502, ((DriverEtherCfg)device.DCSConfig.DriverConfig).Port);
            Assert.Equal(3, ((ProtocolModBusCfg)device.DCSConfig.ProtoConfig).SlaveAddr);

            // The update is kept in the database; its push to the (absent) DCS fails.
            device.Name = "Meter renamed";
            device.DCSConfig = Meter("127.0.0.1", 4);
            device.Site = site;
            // The returned flag is not asserted; only what the database holds afterwards is
            // checked.
            _service.Add(new CfgEltDeviceUpd { Device = device });
            device = Devices(site.SiteId).Single();
            Assert.Equal("Meter renamed", device.Name);
            Assert.Equal(4, ((ProtocolModBusCfg)device.DCSConfig.ProtoConfig).SlaveAddr);

            device.Site = site;
            _service.Add(new CfgEltDeviceDel { Device = device });
            Assert.Empty(Devices(site.SiteId));
        }

        [Fact]
        public void AnUpdateChangesOnlyTheDeviceOfItsOwnSite()
        {
            var first = AddSite("127.0.0.51");
            var second = AddSite("127.0.0.52");
            // Both sites get a device with the same DeviceId, so only the site tells the two
            // apart.
            foreach (var site in new[] { first, second })
                Assert.True(_service.Add(new CfgEltDeviceAdd { SiteId = site.SiteId, DeviceId = "twin-" + _id, DeviceName = "Twin", DCSConfig = Meter(site.IpAddress, 1) }));

            var device = Devices(second.SiteId).Single();
            device.Name = "Twin renamed";
            device.Site = second;
            // Only the device read from the second site, sent with the second site, is renamed;
            // the twin on the first site must keep its name.
            _service.Add(new CfgEltDeviceUpd { Device = device });
            Assert.Equal("Twin", Devices(first.SiteId).Single().Name);
            Assert.Equal("Twin renamed", Devices(second.SiteId).Single().Name);
        }

        [Fact]
        public void ADeviceAddedByTheSiteIPAddressCreatesThatSite()
        {
            Assert.True(_service.Add(new CfgEltDeviceBySiteIPAddressAdd { SiteIPAddress = "127.0.0.21", DeviceId = "ups-" + _id, DeviceName = "UPS", DCSConfig = Meter("127.0.0.21", 1) }));

            // Exactly one site with that address must exist, and the device browsed by its id must
            // point at it.
            var site = _service.Browse(new BrowseEltSite()).Cast<SiteModelBase>().Single(s => s.IpAddress == "127.0.0.21");
            var device = _service.Browse(new BrowseEltDevice { DeviceId = "ups-" + _id }).Cast<DeviceModelBase>().Single();
            Assert.Equal(site.SiteId, device.Site.SiteId);
        }

        [Fact]
        public void ADeviceAddedAgainByTheSiteIPAddressIsRefusedAndLaterChangesAreStillSaved()
        {
            var add = new CfgEltDeviceBySiteIPAddressAdd { SiteIPAddress = "127.0.0.61", DeviceId = "twice-" + _id, DeviceName = "UPS", DCSConfig = Meter("127.0.0.61", 1) };
            Assert.True(_service.Add(add));

            // The very same add sent a second time returns false; a site add right after is still
            // saved.
            Assert.False(_service.Add(add));
            Assert.True(_service.Add(new CfgEltSiteAdd { Name = "site-" + _id, IpAddress = "127.0.0.62" }));
        }

        // The new site's save fails while another process holds the database's write lock (the
        // service gives up after SQLite's 30 s busy timeout); the same add made again afterwards
        // is saved, on one site.
        [Fact]
        public void ADeviceWhoseNewSiteIsNotSavedIsAddedAgainOnOneSite()
        {
            var add = new CfgEltDeviceBySiteIPAddressAdd { SiteIPAddress = "127.0.0.63", DeviceId = "locked-" + _id, DeviceName = "UPS", DCSConfig = Meter("127.0.0.63", 1) };
            // A second connection takes SQLite's write lock with BEGIN IMMEDIATE and holds it
            // until it is disposed at the end of the using block, so the service's add inside
            // cannot write.
            using (var connection = new SQLiteConnection("Data Source=" + _service.DatabasePath))
            using (var command = new SQLiteCommand("BEGIN IMMEDIATE", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
                Assert.False(_service.Add(add));
            }

            // With the lock released the same add succeeds, and the predicate form of Single
            // checks that the failed attempt left no extra site with that address.
            Assert.True(_service.Add(add));
            Assert.Single(_service.Browse(new BrowseEltSite()).Cast<SiteModelBase>(), s => s.IpAddress == "127.0.0.63");
        }

        [Fact]
        public void DevicesAreBrowsedByTheirIds()
        {
            var site = AddSite("127.0.0.31");
            foreach (var n in new[] { "a", "b", "c" })
            {
                Assert.True(_service.Add(new CfgEltDeviceAdd { SiteId = site.SiteId, DeviceId = n + _id, DeviceName = n, DCSConfig = Meter("127.0.0.31", 1) }));
            }

            // Browsing by a list of ids returns only those devices, here the first and third of
            // three; they are sorted before the comparison.
            var devices = _service.Browse(new BrowseEltDevices { DevicesId = new List<string> { "a" + _id, "c" + _id } }).Cast<DeviceModelBase>();
            Assert.Equal(new[] { "a" + _id, "c" + _id }, devices.Select(d => d.DeviceId).OrderBy(d => d));
        }

        [Fact]
        public void ADeviceIsAttachedToAClientAndItsAttachmentRemoved()
        {
            var site = AddSite("127.0.0.41");
            Assert.True(_service.Add(new CfgEltDeviceAdd { SiteId = site.SiteId, DeviceId = "pm-" + _id, DeviceName = "PM", DCSConfig = Meter("127.0.0.41", 1) }));

            // The attached device must then show up both among the client's attachments and among
            // the devices browsed by client id.
            Assert.True(_service.Add(new CfgEltDeviceAttach { SiteId = site.SiteId, DeviceId = "pm-" + _id, ClientId = "client-" + _id }));
            var attached = _service.Browse(new BrowseEltAttachDevice { ClientId = "client-" + _id }).Cast<AttachDeviceModelBase>().Single();
            Assert.Equal("pm-" + _id, attached.DeviceId);
            Assert.Equal("pm-" + _id, _service.Browse(new BrowseEltDevice { ClientId = "client-" + _id }).Cast<DeviceModelBase>().Single().DeviceId);

            _service.Add(new CfgEltDeviceDelAttach { ClientId = "client-" + _id, DeviceID = "pm-" + _id });
            Assert.Empty(_service.Browse(new BrowseEltAttachDevice { ClientId = "client-" + _id }));
        }

        [Fact]
        public void ADeviceOfAMissingSiteOrAnAttachOfAMissingDeviceGivesFalse()
        {
            // long.MaxValue is a site id none of the added sites has; each of the three calls on
            // it must return false.
            Assert.False(_service.Add(new CfgEltDeviceAdd { SiteId = long.MaxValue, DeviceId = "x" + _id, DeviceName = "x", DCSConfig = Meter("127.0.0.1", 1) }));
            Assert.False(_service.Add(new CfgEltDeviceAttach { SiteId = long.MaxValue, DeviceId = "x" + _id, ClientId = "client-" + _id }));
            Assert.False(_service.Add(new CfgEltSiteUpd { Site = new SiteModelBase { SiteId = long.MaxValue, Name = "x", IpAddress = "127.0.0.1" } }));
        }

        // A second Config service started beside the running one finds its endpoint's port taken:
        // its start fails and the process ends, rather than running with no endpoint.
        [Fact]
        public void AServiceWhoseEndpointPortIsTakenEndsWithAFailedStart()
        {
            // The second instance runs from the same folder as the fixture's, with the same
            // database file and config.
            using (var second = DCS.DeviceCommunicationProcess.StartProgram(_service.Folder, "Rennetix.ConfigHostAsExe.exe"))
            {
                bool ended = second.WaitForExit(30000);
                // A second service still running after 30 s is killed, so a failing test does not
                // leave it behind; its nonzero exit code marks a failed start.
                if (!ended) second.Kill();

                Assert.True(ended, "the second Config service kept running");
                Assert.NotEqual(0, second.ExitCode);
            }
        }
    }
}
