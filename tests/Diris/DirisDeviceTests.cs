using System;
using System.Linq;
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.Modules;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Tests.Plugins;
using Stubs;
using Xunit;

namespace Rennetix.Tests.Diris
{
    public class DirisDeviceTests : IDisposable
    {
        private readonly ModbusSlave _slave = new ModbusSlave(0, 65536).Start();

        public void Dispose()
        {
            _slave.Dispose();
        }

        /// <summary>
        /// A Modbus TCP meter on the slave stand-in whose services are the Diris device values
        /// named in its definition file, loaded as the concentrator loads a device.
        /// </summary>
        private ModBusTcpDevice AddMeter(string servicesXml)
        {
            var cfg = new DeviceConfig
            {
                Name = "Meter",
                TypeName = "DIRIS_V1",
                DriverConfig = new DriverEtherCfg { IpAddress = "127.0.0.1", Port = _slave.Port },
                ProtoConfig = new ProtocolModBusCfg { SlaveAddr = 5 }
            };
            return PluginDevices.Add<ModBusTcpDevice>(cfg, servicesXml);
        }

        private static string Service(string name, string deviceValue, string modbus, string serviceType, string param = "")
        {
            return "<Service Assembly='Rennetix.ProtocolModBus.dll' Class='Rennetix.ProtocolModBus.ServiceModBusCfg'>" +
                   $"<Config Name='{name}' Class='Rennetix.DirisDevice.{deviceValue}' {modbus}>{param}" +
                   $"<TypeList><Type ServiceName='{serviceType}'/></TypeList></Config></Service>";
        }

        [Fact]
        public void AVoltageIsReadAndConverted()
        {
            // V1 in hundredths of a volt, high word first: 23050 -> 230.50 V.
            _slave.HoldingRegisters[0xC552] = 0;
            _slave.HoldingRegisters[0xC553] = 23050;
            var meter = AddMeter(Service("V1", "DirisValueU", "StartAddress='50514' Len='2' FunctionCode='3'", "IV1Inst"));

            ICmdResult result = meter.FindService("IV1Inst").ReadServiceForced("Meter", null, false);

            Assert.True(result.Success, result.ErrorInfo);
            var voltage = Assert.IsType<CU>(result.Value);
            Assert.Equal(230.5, voltage.Volts, 3);
        }

        // The network type register decides which voltages the meter offers: on a single phase
        // with neutral (0) the simple voltage V1, on a single phase without neutral (1) only U12.
        [Fact]
        public void WhichVoltagesAreOfferedFollowsTheNetworkType()
        {
            const string network = "<Param NetworkAddress='50200' LenOfNetworkData='1'/>";
            var meter = AddMeter(
                Service("V1", "DirisValueU", "StartAddress='50514' Len='2'", "IV1Inst", network) +
                Service("U12", "DirisValueU", "StartAddress='50520' Len='2'", "IU12Inst", network));

            _slave.HoldingRegisters[50200] = 0;
            Assert.True(meter.FindService("IV1Inst").Activated);
            Assert.False(meter.FindService("IU12Inst").Activated);

            _slave.HoldingRegisters[50200] = 1;
            Assert.False(meter.FindService("IV1Inst").Activated);
            Assert.True(meter.FindService("IU12Inst").Activated);
        }

        // Power is signed (an exported power reads negative) and in tens of watts; energy is
        // unsigned, in kWh, so a counter past 2^31 kWh stays positive.
        [Fact]
        public void PowerIsSignedAndEnergyUnsigned()
        {
            _slave.HoldingRegisters[50536] = 0xFFFF;
            _slave.HoldingRegisters[50537] = 0xFF9C;
            _slave.HoldingRegisters[50780] = 0x8000;
            _slave.HoldingRegisters[50781] = 0x0001;
            var meter = AddMeter(
                Service("P", "DirisValueP", "StartAddress='50536' Len='2'", "IPSumInst") +
                Service("EaP", "DirisValueEa", "StartAddress='50780' Len='2'", "IEaPInst"));

            var power = (CP)meter.FindService("IPSumInst").ReadServiceForced("Meter", null, false).Value;
            var energy = (CEa)meter.FindService("IEaPInst").ReadServiceForced("Meter", null, false).Value;

            Assert.Equal(-1000, power.Watts, 3);
            Assert.Equal(2147483649000UL, energy.Wh);
        }

        // The network section of a meter: wiring, CT secondary and CT primary in three registers.
        // A change is written back register by register (the CT secondary is left alone) and
        // then saved (161 to the save register).
        [Fact]
        public void ANetworkSectionIsReadAndWrittenBackChanged()
        {
            _slave.HoldingRegisters[36914] = 3;
            _slave.HoldingRegisters[36915] = 5;
            _slave.HoldingRegisters[36916] = 250;
            var meter = AddMeter(Service("Network", "DirisValueNetworkConfigurationCountisE43", "StartAddress='36914' Len='3'",
                "ICfgSectionContentNetwork", "<Param Address='36914' Length='3'/>"));
            IService section = meter.FindService("ICfgSectionContentNetwork");

            ICmdResult read = section.ReadServiceForced("Meter", null, false);

            Assert.True(read.Success, read.ErrorInfo);
            var network = Assert.IsType<CSectionContentNetworkCountisE43>(read.Value);
            Assert.Equal(NetworkType.ThreeNBL, network.DeviceNetwork);
            Assert.Equal(CTSecondary.FiveA, network.CTSecondary);
            Assert.Equal(CountisE43CTPrimary.CT250, network.CTPrimary);

            network.DeviceNetwork = NetworkType.FourNBL;
            network.CTPrimary = CountisE43CTPrimary.CT400;
            ICmdResult written = section.WriteServiceForced("Meter", network, null);

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal((ushort)NetworkType.FourNBL, _slave.HoldingRegisters[36914]);
            Assert.Equal(5, _slave.HoldingRegisters[36915]);
            Assert.Equal(400, _slave.HoldingRegisters[36916]);
            Assert.Equal(161, _slave.HoldingRegisters[0xE200]);
        }

        private IService ResetService(out CResetServices offered)
        {
            var meter = AddMeter(Service("Reset", "DirisValueResetServicesIxx", "StartAddress='20096' Len='1'", "IResetServices"));
            IService reset = meter.FindService("IResetServices");
            ICmdResult read = reset.ReadServiceForced("Meter", null, false);
            Assert.True(read.Success, read.ErrorInfo);
            offered = Assert.IsType<CResetServices>(read.Value);
            return reset;
        }

        private static CResetServices Select(CResetServices offered, Type resetParameter)
        {
            var choice = offered.AvailableValues.Single(s => s.ResetParameters.Contains(resetParameter.FullName));
            return new CResetServices(offered.AvailableValues, new System.Collections.Generic.List<IResetService> { choice });
        }

        // Resetting the partial energies: the registers are unlocked, the partial energies
        // reset word (the service's address) gets every energy bit, and the settings are saved.
        [Fact]
        public void APartialEnergyResetReachesTheMeter()
        {
            IService reset = ResetService(out CResetServices offered);

            ICmdResult written = reset.WriteServiceForced("Meter", Select(offered, typeof(Rennetix.Services.Energy.IEaPPartialInst)), null);

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(0x1AA9, _slave.HoldingRegisters[0xE300]);
            Assert.Equal(0x003F, _slave.HoldingRegisters[20096]);
            Assert.Equal(0xA1, _slave.HoldingRegisters[0xE200]);
        }

        // The partial time counter register works the other way round: 0xFFFF keeps the counter,
        // 0 resets it; the energies register keeps 0 when they are not chosen.
        [Fact]
        public void TheTimeCounterResetWordIsZeroOnlyWhenChosen()
        {
            IService reset = ResetService(out CResetServices offered);

            reset.WriteServiceForced("Meter", Select(offered, typeof(Rennetix.Services.Energy.IEaPPartialInst)), null);
            Assert.Equal(0xFFFF, _slave.HoldingRegisters[0x0210]);

            reset.WriteServiceForced("Meter", Select(offered, typeof(Rennetix.Services.Metrology.ITimeCounterPartial)), null);
            Assert.Equal(0x0000, _slave.HoldingRegisters[0x0210]);
            Assert.Equal(0x0000, _slave.HoldingRegisters[20096]);
        }

        private static void PutAlarm(ushort[] registers, int at, DateTime when)
        {
            // Number, lower threshold (type U12, 380), upper threshold (type V1, 253), duration in
            // seconds, then day, month, year after 2000, hour, minute, second.
            ushort[] alarm = { 3, 5, 0, 380, 22, 0, 253, 90, (ushort)when.Day, (ushort)when.Month, (ushort)(when.Year - 2000), (ushort)when.Hour, (ushort)when.Minute, (ushort)when.Second };
            Array.Copy(alarm, 0, registers, at, alarm.Length);
        }

        // The alarm history: events of 14 registers, read from a meter with a memory module
        // (option code 0x40 among registers 0x102..0x105); empty slots (day 0) are skipped.
        [Fact]
        public void TheAlarmHistoryIsRead()
        {
            var when = DateTime.Now.AddDays(-3).Date.AddHours(10).AddMinutes(30).AddSeconds(5);
            _slave.HoldingRegisters[0x103] = 0x40;
            PutAlarm(_slave.HoldingRegisters, 30000, when);
            var meter = AddMeter(Service("Alarms", "DirisValueAlarmHistory", "", "IAlarmHistory", "<Param Address='30000'/>"));

            ICmdResult read = meter.FindService("IAlarmHistory").ReadServiceForced("Meter", null, false);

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
        }

        // Only events inside the requested window are kept, and a meter without its memory
        // module is not read at all.
        [Fact]
        public void TheAlarmHistoryKeepsTheRequestedWindowAndNeedsTheMemoryModule()
        {
            var recent = DateTime.Now.AddDays(-3).Date.AddHours(8);
            _slave.HoldingRegisters[0x103] = 0x40;
            PutAlarm(_slave.HoldingRegisters, 30000, DateTime.Now.AddDays(-40).Date);
            PutAlarm(_slave.HoldingRegisters, 30014, recent);
            var meter = AddMeter(Service("Alarms", "DirisValueAlarmHistory", "", "IAlarmHistory", "<Param Address='30000'/>"));
            IService history = meter.FindService("IAlarmHistory");

            ICmdResult read = history.ReadServiceForced("Meter", new CHistoryParam { StartDateTime = DateTime.Now.AddDays(-10), EndDateTime = DateTime.Now }, false);
            Assert.Equal(recent, Assert.Single(((CHistory)read.Value).History).HistoryDateTime);

            _slave.HoldingRegisters[0x103] = 0;
            read = history.ReadServiceForced("Meter", null, false);
            Assert.False(read.Success);
            Assert.Equal("Device is not in good configuration, respective module not present", read.ErrorInfo);
        }
    }
}
