using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Tests.DCS;
using Xunit;

namespace Rennetix.Tests.Diris
{
    /// <summary>
    /// Jobs of a DirisA40_ModBusTCP meter as its shipped services file defines them, through
    /// Rennetix.DCSClient's client on the started Device Communication service, the meter on the
    /// fixture's Modbus stand-in.
    /// </summary>
    public class DirisA40Tests : IClassFixture<DeviceCommunicationProcess>, IDisposable
    {
        private readonly ushort[] _registers;
        private readonly DCSClient.ConcWCFClientTCP _client;
        private readonly ConcentratorWCFSvc.IConcWCFServiceEx1 _service;

        public DirisA40Tests(DeviceCommunicationProcess dcs)
        {
            _registers = dcs.Slave.HoldingRegisters;
            _client = new DCSClient.ConcWCFClientTCP("127.0.0.1:" + dcs.Port);
            _service = _client.InitService(new Callbacks());
            DeviceConfig cfg = _service.GetNewDeviceCfg("Meter", "DirisA40_ModBusTCP");
            ((DriverEtherCfg)cfg.DriverConfig).IpAddress = "127.0.0.1";
            ((DriverEtherCfg)cfg.DriverConfig).Port = dcs.Slave.Port;
            ((ProtocolModBusCfg)cfg.ProtoConfig).SlaveAddr = 1;
            Assert.True(_service.AddDevice(cfg));
        }

        public void Dispose()
        {
            _service.RemoveDevice("Meter");
            _client.Dispose();
        }

        // The voltage in hundredths of a volt, high word first (registers 0-1).
        [Fact]
        public void TheVoltageIsRead()
        {
            _registers[0] = 0;
            _registers[1] = 23105;
            ICmdResult read = _service.ReadServiceForced("Meter", "IVoltage", null);
            Assert.True(read.Success, read.ErrorInfo);
            Assert.Equal(231.05, Assert.IsType<CU>(read.Value).Volts, 3);

            _registers[0] = 1;
            _registers[1] = 4464;
            Assert.Equal(700, ((CU)_service.ReadServiceForced("Meter", "IVoltage", null).Value).Volts, 3);
        }

        private void Reset(Type chosen)
        {
            var offered = (CResetServices)_service.ReadServiceForced("Meter", "IResetServices", null).Value;
            var choice = offered.AvailableValues.Single(s => s.ResetParameters.Contains(chosen.FullName));
            ICmdResult written = _service.WriteServiceForcedValue("Meter", "IResetServices", new CResetServices(offered.AvailableValues, new List<IResetService> { choice }), null);
            Assert.True(written.Success, written.ErrorInfo);
        }

        // Resetting the partial energies: the registers are unlocked, the partial energies reset
        // word (20096) gets every energy bit, the partial time counter word keeps its counter
        // (0xFFFF) and the settings are saved; choosing the time counter writes 0 there instead.
        [Fact]
        public void APartialEnergyResetReachesTheMeter()
        {
            Reset(typeof(Rennetix.Services.Energy.IEaPPartialInst));
            Assert.Equal(0x1AA9, _registers[0xE300]);
            Assert.Equal(0x003F, _registers[20096]);
            Assert.Equal(0xFFFF, _registers[0x0210]);
            Assert.Equal(0xA1, _registers[0xE200]);

            Reset(typeof(Rennetix.Services.Metrology.ITimeCounterPartial));
            Assert.Equal(0x0000, _registers[0x0210]);
            Assert.Equal(0x0000, _registers[20096]);
        }

        private void PutAlarm(int at, DateTime when)
        {
            // Number, lower threshold (type U12, 380), upper threshold (type V1, 253), duration in
            // seconds, then day, month, year after 2000, hour, minute, second.
            ushort[] alarm = { 3, 5, 0, 380, 22, 0, 253, 90, (ushort)when.Day, (ushort)when.Month, (ushort)(when.Year - 2000), (ushort)when.Hour, (ushort)when.Minute, (ushort)when.Second };
            Array.Copy(alarm, 0, _registers, at, alarm.Length);
        }

        // The alarm history: events of 14 registers from 2000, read from a meter with its memory
        // module (option 0x40 among registers 258-261); only events inside the requested window
        // are kept, and a meter without the module is not read.
        [Fact]
        public void TheAlarmHistoryIsRead()
        {
            var when = DateTime.Now.AddDays(-3).Date.AddHours(10).AddMinutes(30).AddSeconds(5);
            _registers[259] = 0x40;
            PutAlarm(2000, DateTime.Now.AddDays(-40).Date);
            PutAlarm(2014, when);

            ICmdResult read = _service.ReadServiceForced("Meter", "IAlarmHistory", new CHistoryParam { StartDateTime = DateTime.Now.AddDays(-10), EndDateTime = DateTime.Now });

            Assert.True(read.Success, read.ErrorInfo);
            var item = Assert.Single(Assert.IsType<CHistory>(read.Value).History);
            Assert.Equal(when, item.HistoryDateTime);
            var alarm = Assert.IsType<CAlarmEvent>(((CHistoryEvent)item).Event);
            Assert.Equal(3, alarm.AlarmNumber);
            Assert.Equal(CElectricalParameter.EELECTRICALPARAMETERS.U12, alarm.LowerThresholdType);
            Assert.Equal(380, alarm.LowerThresholdValue);
            Assert.Equal(CElectricalParameter.EELECTRICALPARAMETERS.V1, alarm.UpperThresholdType);
            Assert.Equal(253, alarm.UpperThresholdValue);
            Assert.Equal(TimeSpan.FromSeconds(90), alarm.Duration);

            _registers[259] = 0;
            read = _service.ReadServiceForced("Meter", "IAlarmHistory", null);
            Assert.False(read.Success);
            Assert.Equal("Device is not in good configuration, respective module not present", read.ErrorInfo);
        }

        // The meter's clock (registers 3000-3005: day, month, year in the century, hour, minute,
        // second), found and written as the Schedule service synchronises device clocks, and read
        // back as it runs on.
        [Fact]
        public void TheClockIsSetAndRead()
        {
            _registers[259] = 0x40;
            var set = new DateTime(2026, 3, 4, 5, 6, 7);
            Assert.Equal(new[] { "IDateTime" }, _service.BrowseServicesNames("Meter", typeof(IDateTime).Name));

            ICmdResult written = _service.WriteServiceForcedValue("Meter", "IDateTime", new CDateTime(set), null);

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(new ushort[] { 4, 3, 26, 5, 6, 7 }, _registers.Skip(3000).Take(6));
            _registers[3004] = 36;
            ICmdResult read = _service.ReadServiceForced("Meter", "IDateTime", null);
            Assert.True(read.Success, read.ErrorInfo);
            Assert.Equal(set.AddMinutes(30), Assert.IsType<CDateTime>(read.Value).DateTimeValue);
        }
    }
}
