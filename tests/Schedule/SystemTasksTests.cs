using System;
using System.Linq;
using Rennetix.ConfigBothSidesItf.BrowseElt;
using Rennetix.ConfigBothSidesItf.CfgElt;
using Rennetix.DriverEther;
using Rennetix.Model.Base;
using Rennetix.ProtocolModBus;
using Rennetix.ScheduleEngine.SystemTasks.Config;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Tests.Config;
using Rennetix.Tests.DCS;
using Xunit;

namespace Rennetix.Tests.Schedule
{
    /// <summary>
    /// The system tasks shipped in SystemTasks.xml, in the started Schedule service, with the Config
    /// service holding this machine's site and a Diris A40 on it that the started Device
    /// Communication service reaches on the Modbus slave stand-in.
    /// </summary>
    public class SystemTasksTests : IClassFixture<DeviceCommunicationProcess>, IClassFixture<ConfigServiceProcess>, IDisposable
    {
        private readonly DeviceCommunicationProcess _dcs;
        private readonly ConfigServiceProcess _config;
        private readonly ScheduleServiceProcess _service;

        public SystemTasksTests(DeviceCommunicationProcess dcs, ConfigServiceProcess config)
        {
            _dcs = dcs;
            _config = config;
            _service = new ScheduleServiceProcess(dcs.Port);
        }

        public void Dispose()
        {
            _service.Dispose();
        }

        // The clock check and the date-time synchronisation are listed; the synchronisation, run
        // now, sets the meter's clock registers (day, month, two-digit year, hour, minute, second).
        [Fact]
        public void TheDateTimeSynchronisationSetsTheClockOfTheLocalSiteDevices()
        {
            _dcs.Slave.HoldingRegisters[258] = 64; // the memory module option, which offers the clock
            using (var dcs = new DCSClient.ConcWCFClientTCP("127.0.0.1:" + _dcs.Port))
            {
                var service = dcs.InitService(new Callbacks());
                var device = service.GetNewDeviceCfg("A40", "DirisA40_ModBusTCP");
                ((DriverEtherCfg)device.DriverConfig).IpAddress = "127.0.0.1";
                ((DriverEtherCfg)device.DriverConfig).Port = _dcs.Slave.Port;
                ((ProtocolModBusCfg)device.ProtoConfig).SlaveAddr = 1;
                Assert.True(service.AddDevice(device));
                Assert.True(_config.Add(new CfgEltSiteAdd { Name = "local", IpAddress = "127.0.0.1" }));
                var site = _config.Browse(new BrowseEltSite()).Cast<SiteModelBase>().Single(s => s.IpAddress == "127.0.0.1");
                Assert.True(_config.Add(new CfgEltDeviceAdd { SiteId = site.SiteId, DeviceId = "A40", DeviceName = "A40", DCSConfig = device }));
            }

            var now = DateTime.Now;
            using (var client = _service.Client())
            {
                var tasks = client.Contract.BrowseTasks();
                Assert.Single(tasks, t => t.Action is ActionConfigSystemDateTimeCheck);
                Assert.True(client.Contract.UpdateTask(tasks.Single(t => t.Action is ActionConfigSystemDeviceDateTimeSynchronization).Id, new ManualTrigger(now)));
            }

            Func<ushort[]> clock = () => _dcs.Slave.HoldingRegisters.Skip(3000).Take(6).ToArray();
            Assert.True(DeviceCommunicationProcess.WaitFor(() => clock()[0] != 0, TimeSpan.FromSeconds(30)), "the clock was not set");
            var set = clock();
            Assert.InRange(new DateTime(2000 + set[2], set[1], set[0], set[3], set[4], set[5]), now.AddSeconds(-1), now.AddSeconds(30));
        }
    }
}
