using System;
using Rennetix.DriverSerial;
using Rennetix.Services;
using Rennetix.Tests.DCS;
using Stubs;
using Xunit;

namespace Rennetix.Tests.Plugins
{
    /// <summary>
    /// A breaker-panel monitor on a serial line (the stand-in's pseudo-terminal, which the started
    /// Device Communication service opens with ptyserial.so preloaded), added as Panel1 and read by
    /// command through the service.
    /// </summary>
    public sealed class BreakerPanel : IDisposable
    {
        public readonly SerialCommandPanel Panel = new SerialCommandPanel().Start();
        public readonly DeviceCommunicationProcess Dcs;
        public readonly DCSClient.ConcWCFClientTCP Client;
        public readonly ConcentratorWCFSvc.IConcWCFServiceEx1 Service;

        public BreakerPanel()
        {
            Dcs = new DeviceCommunicationProcess(Panel.PtySerial);
            Client = new DCSClient.ConcWCFClientTCP("127.0.0.1:" + Dcs.Port);
            Service = Client.InitService(new Callbacks());
            var cfg = Service.GetNewDeviceCfg("Panel1", "BCMS_SERIAL");
            ((DriverSerialCfg)cfg.DriverConfig).Port = Panel.SlavePath;
            Service.AddDevice(cfg);
        }

        public void Dispose()
        {
            Client.Dispose();
            Dcs.Dispose();
            Panel.Dispose();
        }
    }

    public class CommandDeviceTests : IClassFixture<BreakerPanel>
    {
        private readonly BreakerPanel _panel;

        public CommandDeviceTests(BreakerPanel panel)
        {
            _panel = panel;
        }

        // The breaker sizes of the branch circuits: 24 circuits on panel board 1 give 12 on each
        // side, board 2 is not fitted.
        [Fact]
        public void ABreakerPanelGivesTheSizesOfItsBranchCircuits()
        {
            _panel.Panel.Panels[0][503] = 40;
            _panel.Panel.Panels[0][514] = 16;

            // The commandable service is given under the name it is read by.
            Assert.Contains("ICfgSectionBranchCircuit", _panel.Service.BrowseCommandableServices("Panel1", null));
            var result = _panel.Service.ReadServiceForced("Panel1", "ICfgSectionBranchCircuit", null);
            Assert.True(result.Success, result.ErrorInfo);
            var circuits = Assert.IsType<CSectionContentBranchCircuitBCMS>(result.Value);
            Assert.Equal(1, circuits.PBCount);
            Assert.Equal(12, circuits.PB1ABreakerSize.Count);
            Assert.Equal(12, circuits.PB1BBreakerSize.Count);
            Assert.Empty(circuits.PB2ABreakerSize);
            Assert.Equal(40, circuits.PB1ABreakerSize[2].ChannelValue);
            Assert.Equal(14, circuits.PB1BBreakerSize[1].ChannelNumber);
            Assert.Equal(16, circuits.PB1BBreakerSize[1].ChannelValue);
        }

        // The main breaker section (options in register 425: two CT sets, ground required; full
        // load of board 1 in 468, board 2 not fitted keeps its default) and the alarm section
        // (warning and alarm thresholds and delays in 417-420, current overload in tenths in 450).
        [Fact]
        public void ABreakerPanelGivesItsMainBreakerAndAlarmSections()
        {
            _panel.Panel.Panels[0][425] = 0x1000 | 0x4000;
            _panel.Panel.Panels[0][468] = 225;
            new ushort[] { 80, 95, 10, 30 }.CopyTo(_panel.Panel.Panels[0], 417);
            _panel.Panel.Panels[0][450] = 1055;

            var read = _panel.Service.ReadServiceForced("Panel1", "ICfgSectionMainBreaker", null);
            Assert.True(read.Success, read.ErrorInfo);
            var main = Assert.IsType<CSectionContentMainBreakerBCMS>(read.Value);
            Assert.Equal(BCMSCTOption.TwoSetMainOption, main.MainCTOption);
            Assert.False(main.IsNeutralRequired);
            Assert.True(main.IsGroundRequired);
            Assert.Equal(225, main.PB1FullLoad);
            Assert.Equal(180, main.PB2FullLoad);

            read = _panel.Service.ReadServiceForced("Panel1", "ICfgSectionEvents", null);
            Assert.True(read.Success, read.ErrorInfo);
            var alarms = Assert.IsType<CSectionContentAlarmsBCMS>(read.Value);
            Assert.Equal(1, alarms.PBCount);
            Assert.Equal(80, alarms.PB1Alarm.WarningThreshold);
            Assert.Equal(95, alarms.PB1Alarm.AlarmThreshold);
            Assert.Equal(10, alarms.PB1Alarm.WarningDelayTime);
            Assert.Equal(30, alarms.PB1Alarm.AlarmDelayTime);
            Assert.Equal(105.5, alarms.PB1Alarm.CurrentOverloadThreshold, 3);
        }
    }
}
