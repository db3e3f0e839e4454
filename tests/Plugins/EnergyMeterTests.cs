using System;
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Tests.DCS;
using Xunit;

namespace Rennetix.Tests.Plugins
{
    /// <summary>
    /// Energy meters of the shipped device types, added through the started Device Communication
    /// service on its Modbus slave stand-in, their counters read from two register sets each.
    /// </summary>
    public class EnergyMeterTests : IClassFixture<DeviceCommunicationProcess>, IDisposable
    {
        private readonly DeviceCommunicationProcess _dcs;
        private readonly DCSClient.ConcWCFClientTCP _client;
        private readonly ConcentratorWCFSvc.IConcWCFServiceEx1 _service;

        public EnergyMeterTests(DeviceCommunicationProcess dcs)
        {
            _dcs = dcs;
            _client = new DCSClient.ConcWCFClientTCP("127.0.0.1:" + dcs.Port);
            _service = _client.InitService(new Callbacks());
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        private void Add(string name, string type)
        {
            DeviceConfig cfg = _service.GetNewDeviceCfg(name, type);
            ((DriverEtherCfg)cfg.DriverConfig).IpAddress = "127.0.0.1";
            ((DriverEtherCfg)cfg.DriverConfig).Port = _dcs.Slave.Port;
            ((ProtocolModBusCfg)cfg.ProtoConfig).SlaveAddr = 1;
            Assert.True(_service.AddDevice(cfg));
        }

        private T Read<T>(string device, string service, int address, params ushort[] registers)
        {
            registers.CopyTo(_dcs.Slave.HoldingRegisters, address);
            ICmdResult result = _service.ReadServiceForced(device, service, null);
            Assert.True(result.Success, result.ErrorInfo);
            return Assert.IsType<T>(result.Value);
        }

        // An ENERIUM 50 gives its active energy counter as the Wh below one MWh (registers
        // 100-101) and the whole MWh (registers 102-103), high word first.
        [Fact]
        public void AnEnerdisMeterGivesItsActiveEnergyCounter()
        {
            Add("Enerium1", "ENERIUM50_ModBusTCP");
            Assert.Equal(12000345UL, Read<CEa>("Enerium1", "IEa", 100, 0, 345, 0, 12).Wh);
            CEa ea = Read<CEa>("Enerium1", "IEa", 100, 1, 0, 0, 13);
            Assert.Equal(13065536UL, ea.Wh);
            Assert.Equal(999999999999UL, ea.MaxWhValue);
        }

        // A PM800 gives its active (registers 1699-1702) and reactive (1703-1706) energy counters
        // in base-10000 groups, lowest first.
        [Fact]
        public void AZallanexMeterGivesItsEnergyCounters()
        {
            Add("PM800-1", "PM800_ModBusTCP");
            Assert.Equal(112340005UL, Read<CEa>("PM800-1", "IEa", 1699, 5, 1234, 1, 0).Wh);
            Assert.Equal(2000000000007UL, Read<CEa>("PM800-1", "IEa", 1699, 7, 0, 0, 2).Wh);
            Assert.Equal(20001UL, Read<CEr>("PM800-1", "IEr", 1703, 1, 2, 0, 0).Varh);
        }
    }
}
