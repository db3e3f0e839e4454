using Rennetix.DriverSerial;
using Rennetix.Services;
using Rennetix.Tests.DCS;
using Stubs;
using Xunit;

namespace Rennetix.Tests.Plugins
{
    public class CommandDeviceTests
    {
        // A breaker-panel monitor on a serial line (the stand-in's pseudo-terminal, which the
        // started Device Communication service opens with ptyserial.so preloaded) is added and
        // the breaker sizes of its branch circuits are read by command: 24 circuits on panel
        // board 1 give 12 on each side, board 2 is not fitted.
        [Fact]
        public void ABreakerPanelGivesTheSizesOfItsBranchCircuits()
        {
            using (var panel = new SerialCommandPanel().Start())
            using (var dcs = new DeviceCommunicationProcess(panel.PtySerial))
            using (var client = new DCSClient.ConcWCFClientTCP("127.0.0.1:" + dcs.Port))
            {
                var service = client.InitService(new Callbacks());
                panel.Panels[0][503] = 40;
                panel.Panels[0][514] = 16;
                var cfg = service.GetNewDeviceCfg("Panel1", "BCMS_SERIAL");
                ((DriverSerialCfg)cfg.DriverConfig).Port = panel.SlavePath;
                Assert.True(service.AddDevice(cfg));

                // The commandable service is given under the name it is read by.
                Assert.Contains("ICfgSectionBranchCircuit", service.BrowseCommandableServices("Panel1", null));
                var result = service.ReadServiceForced("Panel1", "ICfgSectionBranchCircuit", null);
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
        }
    }
}
