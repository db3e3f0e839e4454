using System;
using System.Collections.Generic;
using Rennetix.DCSDataAccessLayer.Model;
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
        private ModBusTcpDevice AddMeter(string servicesXml, DeviceAlarmsAvailable alarms = null)
        {
            var cfg = new DeviceConfig
            {
                Name = "Meter",
                TypeName = "DIRIS_V1",
                DriverConfig = new DriverEtherCfg { IpAddress = "127.0.0.1", Port = _slave.Port },
                ProtoConfig = new ProtocolModBusCfg { SlaveAddr = 5 }
            };
            return PluginDevices.Add<ModBusTcpDevice>(cfg, servicesXml, alarms);
        }

        private static string Service(string name, string deviceValue, string modbus, string serviceType, string param = "")
        {
            return "<Service Assembly='Rennetix.ProtocolModBus.dll' Class='Rennetix.ProtocolModBus.ServiceModBusCfg'>" +
                   $"<Config Name='{name}' Class='Rennetix.DirisDevice.{deviceValue}' {modbus}>{param}" +
                   $"<TypeList><Type ServiceName='{serviceType}'/></TypeList></Config></Service>";
        }

        // A Resys A, F or D clears its partial operating hours with 0 in the counter word (528;
        // 0xFFFF leaves it), between the unlock and the save (161 to 57856).
        [Fact]
        public void AResysOperatingHoursResetWritesTheCounterWord()
        {
            _slave.HoldingRegisters[528] = 0xFFFF;
            var meter = AddMeter(Service("Reset", "DirisValueResetServicesResysAFD", "StartAddress='528' Len='1'", "IResetServices"));

            ICmdResult written = Reset(meter.FindService("IResetServices"), typeof(Rennetix.Services.Counters.IPartialOperatingHoursCounter));

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(0, _slave.HoldingRegisters[528]);
            Assert.Equal(161, _slave.HoldingRegisters[57856]);
        }

        // An A80 whose RCM module has two outputs (0x68 in an option slot, 258-261) writes the
        // second output to the Address1 block; when the first output cannot be written (its block
        // runs past the meter's registers) the write fails, whatever becomes of the second.
        [Fact]
        public void AnA80RcmOutputsWriteFailsWhenTheFirstOutputIsNotWritten()
        {
            _slave.HoldingRegisters[259] = 0x68;
            var meter = AddMeter(Service("Outputs", "DirisValueA80RCMOutputsSettings", "StartAddress='4000' Len='2'", "ICfgSectionContentRCMOutputs",
                "<Param Address='65535' Length='2' Address1='4010' Length1='2'/>"));
            var outputs = new CSectionContentRCMOutputsA80();
            outputs.Outputs.Add(new CSectionContentRCMOutputA80 { OutputType = RCMOutputType.AlarmOnIdn, OutputState = OutputType.NC });
            outputs.Outputs.Add(new CSectionContentRCMOutputA80 { OutputType = RCMOutputType.AlarmOnIpe, OutputState = OutputType.NC });

            ICmdResult written = meter.FindService("ICfgSectionContentRCMOutputs").WriteServiceForced("Meter", outputs, null);

            Assert.False(written.Success);
        }

        // Energy by tariff defined without parameters has no item size: its registers are read
        // but mapped to no tariff, instead of the read breaking.
        [Fact]
        public void AnEnergyByTariffWithoutParametersIsReadWithNoTariff()
        {
            var meter = AddMeter(Service("Tariffs", "DirisValueEaByTariffNewMeasure", "StartAddress='4000' Len='16'", "IEaPByTariff"));

            ICmdResult read = meter.FindService("IEaPByTariff").ReadServiceForced("Meter", null, false);

            Assert.True(read.Success, read.ErrorInfo);
            Assert.Empty(Assert.IsType<CEnergyByTariff>(read.Value).TariffList);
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

        // BCMS channel alarms: one bit a channel, 16 channels a register, in three groups of five
        // registers; channel 16 is the top bit of the first register.
        [Fact]
        public void ABcmsAlarmOnChannel16IsRead()
        {
            _slave.HoldingRegisters[300] = 0x8000;
            var alarms = new DeviceAlarmsAvailable();
            alarms.DeviceAlarms.Add(new DeviceAlarmAvailable { AlarmID = "CHANNEL_ALARM_1", DeviceAlarmID = 1 });
            var meter = AddMeter(Service("Alarms", "BCMSValueChannelAlarms", "StartAddress='300' Len='15'", "IChannelBasicAlarms"), alarms);

            ICmdResult read = meter.FindService("IChannelBasicAlarms").ReadServiceForced("Meter", new CChannelNumber { ChannelNumber = 16 }, false);

            Assert.True(read.Success, read.ErrorInfo);
            var alarm = Assert.Single(Assert.IsType<CBasicAlarms>(read.Value).Alarms);
            Assert.Equal("CHANNEL_ALARM_1", alarm.AlarmID);
            Assert.True(alarm.Status);
        }

        // A BCMS panel's main energy and its channel energies, in kWh, low word first: the high
        // word counts 65536 kWh. Without a channel list the channels are read up to the first
        // unused one (0xFFFF).
        [Fact]
        public void BcmsEnergiesTakeTheHighWordAs65536()
        {
            _slave.HoldingRegisters[0x1A8] = 0x0800;
            _slave.HoldingRegisters[100] = 5;
            _slave.HoldingRegisters[101] = 3;
            ushort[] channels = { 2, 1, 7, 0, 0xFFFF, 0xFFFF };
            Array.Copy(channels, 0, _slave.HoldingRegisters, 200, channels.Length);
            var meter = AddMeter(
                Service("Ea", "BCMSValueEa", "StartAddress='100' Len='2'", "IEaPInst") +
                Service("Channels", "BCMSValueChannelActiveEnergies", "StartAddress='200' Len='6'", "IEnergyActivesInst"));

            var energy = (CEa)meter.FindService("IEaPInst").ReadServiceForced("Meter", null, false).Value;
            var list = (CValueList)meter.FindService("IEnergyActivesInst").ReadServiceForced("Meter", null, false).Value;

            Assert.Equal(196613000UL, energy.Wh);
            Assert.Equal(2, list.ValueList.Count);
            Assert.Equal(65538000UL, ((CEa)list.ValueList[0]).Wh);
            Assert.Equal(7000UL, ((CEa)list.ValueList[1]).Wh);
        }

        // The outage history, six words a date (day, month, year after 2000, hour, minute,
        // second): a record that is no date (month 0) is left out, and when the meter adds an
        // outage the list is read anew, without the earlier dates twice.
        [Fact]
        public void TheOutageHistoryIsReadAnew()
        {
            ushort[] records = { 4, 3, 26, 5, 6, 7, 1, 0, 26, 0, 0, 0 };
            Array.Copy(records, 0, _slave.HoldingRegisters, 400, records.Length);
            var meter = AddMeter(Service("Outages", "DirisValueHistoricalOfCutOff", "StartAddress='400' Len='12'", "IHistoricalOfCutOff"));
            IService history = meter.FindService("IHistoricalOfCutOff");

            ICmdResult read = history.ReadServiceForced("Meter", null, false);

            Assert.True(read.Success, read.ErrorInfo);
            var date = Assert.Single(Assert.IsType<CHistoricalOfCutOffMgr>(read.Value).HistoricalOfCutOff);
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), date.DateTimeValue);

            ushort[] added = { 9, 3, 26, 1, 2, 3 };
            Array.Copy(added, 0, _slave.HoldingRegisters, 406, added.Length);
            read = history.ReadServiceForced("Meter", null, false);

            Assert.True(read.Success, read.ErrorInfo);
            var dates = Assert.IsType<CHistoricalOfCutOffMgr>(read.Value).HistoricalOfCutOff;
            Assert.Equal(2, dates.Count);
            Assert.Equal(new DateTime(2026, 3, 9, 1, 2, 3), dates[1].DateTimeValue);
        }

        // Each option slot holding an input/output module (32 in registers 258 to 261) gives two
        // pulse meters, read as consecutive register pairs; the driver reads six meters, so with
        // four modules fitted the seventh and eighth are left out.
        [Fact]
        public void SixImpulseMetersAreReadWhenFourModulesAreFitted()
        {
            for (int slot = 0; slot < 4; slot++)
                _slave.HoldingRegisters[258 + slot] = 32;
            _slave.HoldingRegisters[2011] = 7;
            var meter = AddMeter(Service("Impulses", "DirisValueImpulseMetersA40", "StartAddress='2000' Len='12'", "ITotalImpulseMeters",
                "<Param StartAddressReset='3000'/>"));

            ICmdResult read = meter.FindService("ITotalImpulseMeters").ReadServiceForced("Meter", null, false);

            Assert.NotNull(read);
            Assert.True(read.Success, read.ErrorInfo);
            var meters = Assert.IsType<CMeters>(read.Value).Meters;
            Assert.Equal(6, meters.Count);
            Assert.Equal(7UL, meters[5].TotalValue);
        }

        // A Countis E53 apparent energy counter wraps at the value kept in the overflow table at
        // 0x9000 (words 0-1, in Wh); word 2 counts the wraps, each adding that value to the total.
        [Fact]
        public void ApparentEnergyAddsTheWrapValueForEachOverflow()
        {
            _slave.HoldingRegisters[0x9000] = 0x000F;
            _slave.HoldingRegisters[0x9001] = 0x4240;
            _slave.HoldingRegisters[0x9002] = 2;
            _slave.HoldingRegisters[701] = 1234;
            var meter = AddMeter(Service("Es", "DirisValueE53Es", "StartAddress='700' Len='2'", "IEsInst"));

            ICmdResult read = meter.FindService("IEsInst").ReadServiceForced("Meter", null, false);

            Assert.True(read.Success, read.ErrorInfo);
            Assert.Equal(3234000UL, Assert.IsType<CEs>(read.Value).VAh);
        }

        // A power history is read batch by batch: a command, an 8-word header (next record,
        // record count, record size...) and the records. A full batch whose records cannot be
        // read ends the read, reported as failed, instead of asking for them again and again.
        [Fact]
        public void APowerHistoryReadEndsWhenTheRecordsCannotBeRead()
        {
            _slave.HoldingRegisters[201] = 24;
            _slave.HoldingRegisters[202] = 4;
            _slave.HoldingRegisters[207] = 1;
            var meter = AddMeter(Service("PHistory", "DirisValuePHistoryPMD", "StartAddress='200' Len='8'", "IPPositiveHistory",
                "<Param AddressCommandArea='100' AddressHeaderArea='200' AddressDataArea='65500' AddressNetworkCnx='300' NetworkCnxLength='9'/>"));
            IService history = meter.FindService("IPPositiveHistory");

            var read = System.Threading.Tasks.Task.Run(() => history.ReadServiceForced("Meter", null, false));

            Assert.True(read.Wait(TimeSpan.FromSeconds(60)), "The history read never ends.");
            Assert.False(read.Result.Success);
        }

        // The pulse input history walks its ring buffer (from 3000, 1203 words as the version
        // register answers) back from the write pointer held in the word before it. Right after
        // the buffer wraps that pointer is 0, so the newest records are the last words of the
        // buffer. Input 1 counts energy (256), with scale 10 (263) and 15-minute periods (270);
        // the meter's clock (1536-1541) dates the newest record.
        [Fact]
        public void AnInputHistoryIsReadRightAfterItsRingBufferWraps()
        {
            var newest = DateTime.Today.AddDays(-1).AddHours(10);
            _slave.HoldingRegisters[256] = 1;
            _slave.HoldingRegisters[270] = 2;
            ushort[] clock = { (ushort)newest.Day, (ushort)newest.Month, (ushort)(newest.Year % 100), 10, 0, 0 };
            Array.Copy(clock, 0, _slave.HoldingRegisters, 1536, clock.Length);
            _slave.HoldingRegisters[4201] = 7;
            _slave.HoldingRegisters[4202] = 5;
            var meter = AddMeter(Service("History", "DirisValueInputHistoryOldCountisCi", "StartAddress='3000' Len='1'",
                "IInputMeterValuesHistory", "<Param Address='3000'/>"));

            ICmdResult read = meter.FindService("IInputMeterValuesHistory").ReadServiceForced("Meter",
                new CInputMeterValuesHistoryParam { InputNumber = 1, StartDateTime = newest.AddMinutes(-20), EndDateTime = newest.AddMinutes(1) }, false);

            Assert.True(read.Success, read.ErrorInfo);
            var history = Assert.IsType<CHistory>(read.Value).History.Cast<CHistoryInputMeters>().ToList();
            Assert.Equal(new DateTime?[] { newest, newest.AddMinutes(-15) }, history.Select(item => item.HistoryDateTime));
            Assert.Equal(new[] { 200.0, 280.0 }, history.Select(item => item.MeterValue.MeterValue));
        }

        // The mean power synchronisation of a Diris A80 (source and period in 57354-57355,
        // 0xE00A), read after the current and PQS periods (at the Address parameter) and the
        // voltage and frequency ones (573); a changed period is written back to the same register.
        [Fact]
        public void AnA80SynchronisationPeriodIsReadAndWrittenAtItsRegister()
        {
            _slave.HoldingRegisters[57355] = 900;
            var meter = AddMeter(Service("Measurement", "DirisValueMeasurementConfigurationA80", "StartAddress='4000' Len='2'",
                "ICfgSectionContentMeasurement", "<Param Address='4000' Length='2'/>"));
            IService section = meter.FindService("ICfgSectionContentMeasurement");

            ICmdResult read = section.ReadServiceForced("Meter", null, false);

            Assert.True(read.Success, read.ErrorInfo);
            var measurement = Assert.IsType<CSectionContentMeasurementA80>(read.Value);
            Assert.Equal(IntegrationPeriod.PERIODE_15_MIN, measurement.SynchronizationPeriodP10);

            measurement.SynchronizationPeriodP10 = IntegrationPeriod.PERIODE_30_MIN;
            ICmdResult written = section.WriteServiceForced("Meter", measurement, null);

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(1800, _slave.HoldingRegisters[57355]);
        }

        // An output alarm of a Diris A60 (JBUS 2.00, one input/output module) allocated to energy
        // selection 16 holds its thresholds in hundredths: 29 reads 0.29. The alarms written back
        // as read leave the thresholds as they were.
        [Fact]
        public void OutputAlarmThresholdsWrittenBackAsReadStayUnchanged()
        {
            _slave.HoldingRegisters[50006] = 200;
            _slave.HoldingRegisters[0x0102] = 0x20;
            _slave.HoldingRegisters[4000] = 7;
            _slave.HoldingRegisters[4001] = 29;
            _slave.HoldingRegisters[4003] = 57;
            var meter = AddMeter(Service("Alarms", "DirisValueOutputAlarmsConfigurationA60", "StartAddress='4000' Len='16'",
                "ICfgSectionOutputAlarms", "<Param Address='4000' Length='16' Address2='0' Length2='0'/>"));
            IService section = meter.FindService("ICfgSectionOutputAlarms");

            ICmdResult read = section.ReadServiceForced("Meter", null, false);
            Assert.True(read.Success, read.ErrorInfo);
            ICmdResult written = section.WriteServiceForced("Meter", read.Value, null);

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(29, _slave.HoldingRegisters[4001]);
            Assert.Equal(57, _slave.HoldingRegisters[4003]);
        }

        // The product identification of an A40 shows the NET ID, read from the address and length
        // that the definition gives for it ("NET-01", two characters a word, high byte first).
        [Fact]
        public void TheNetIdIsReadAsTheIdentification()
        {
            _slave.HoldingRegisters[3000] = 0x4E45;
            _slave.HoldingRegisters[3001] = 0x542D;
            _slave.HoldingRegisters[3002] = 0x3031;
            var meter = AddMeter(Service("Ident", "DirisValueProductIdentConfigurationNewA40", "StartAddress='100' Len='70'",
                "ICfgSectionContentProductIdent", "<Param Address='200' Length='4' AddressDesc='300' LengthDesc='4' AddressNetID='3000' LengthNetID='3'/>"));

            ICmdResult read = meter.FindService("ICfgSectionContentProductIdent").ReadServiceForced("Meter", null, false);

            Assert.True(read.Success, read.ErrorInfo);
            Assert.Equal("NET-01", Assert.IsType<CSectionContentProductIdentB30>(read.Value).Identification);
        }

        private static ICmdResult Reset(IService reset, Type chosen, object param = null)
        {
            var offered = (CResetServices)reset.ReadServiceForced("Meter", null, false).Value;
            var choice = offered.AvailableValues.First(s => s.ResetParameters.Contains(chosen.FullName));
            return reset.WriteServiceForced("Meter", new CResetServices(offered.AvailableValues, new List<IResetService> { choice }), param);
        }

        // A D18 writes its resets as flags in five registers from the service's address; each
        // partial energy counter has its own flag in the third (active energy 0x0001).
        [Fact]
        public void AD18EnergyResetSetsItsFlag()
        {
            var meter = AddMeter(Service("Reset", "DirisValueResetServicesD18", "StartAddress='3000' Len='5'", "IResetServices"));

            ICmdResult written = Reset(meter.FindService("IResetServices"), typeof(Rennetix.Services.Energy.IEaPPartialInst));

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(0x0001, _slave.HoldingRegisters[3002]);
        }

        // An Ex meter resets its partial energies and positive power peak with 33 in 40512; a
        // power history reset changes the integration period (57355) and back, each change saved
        // (0xA1 to 0xE200). A partial energy reset after a power history reset leaves the history.
        [Fact]
        public void APartialEnergyResetAfterAPowerHistoryResetKeepsTheHistory()
        {
            _slave.HoldingRegisters[57355] = 900;
            var meter = AddMeter(Service("Reset", "DirisValueResetServicesExCommon", "StartAddress='40512' Len='1'", "IResetServices"));
            IService reset = meter.FindService("IResetServices");
            ICmdResult written = Reset(reset, typeof(Rennetix.Services.Energy.IPPositiveHistory));
            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(0xA1, _slave.HoldingRegisters[0xE200]);
            _slave.HoldingRegisters[0xE200] = 0;

            written = Reset(reset, typeof(Rennetix.Services.Energy.IEaPPartialInst));

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(33, _slave.HoldingRegisters[40512]);
            Assert.Equal(0, _slave.HoldingRegisters[0xE200]);
            Assert.Equal(900, _slave.HoldingRegisters[57355]);
        }

        // The one reset of an Eci clears the total, partial and custom pulse meters of an input in
        // turn: each after the unlock (0x1AA9 to 0xE300), a mask in the input's word from 0x9F00
        // (3, 1, then 2), stored with 0xD4 to 0xE200.
        [Fact]
        public void AnInputsImpulseMetersAreReset()
        {
            var meter = AddMeter(Service("Reset", "DirisValueResetServicesEci", "StartAddress='0' Len='1'", "IResetServices"));

            ICmdResult written = Reset(meter.FindService("IResetServices"), typeof(Rennetix.Services.Energy.IPartialImpulseMeters), new CLoadNumberParam(3));

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(0x1AA9, _slave.HoldingRegisters[0xE300]);
            Assert.Equal(0x0002, _slave.HoldingRegisters[0x9F02]);
            Assert.Equal(0xD4, _slave.HoldingRegisters[0xE200]);
        }

        // A D70's SMTP sender block: activation, the server name in words 1-25, the server IP in
        // words 26-27 (high byte first) and the port in 28; the password and e-mail blocks follow,
        // then the save. A server IP changed by the user reaches the meter.
        [Fact]
        public void AnSmtpServerIpIsWrittenToTheMeter()
        {
            var meter = AddMeter(Service("Smtp", "DirisValueSMTPClientConfigurationD70", "StartAddress='4000' Len='57'", "ICfgSectionContentSMTPClient",
                "<Param Address='4000' Length='57' AddressEmail='5000' LengthEmail='103' AddressPassword='6000' LengthPassword='10'/>"));
            IService section = meter.FindService("ICfgSectionContentSMTPClient");
            ICmdResult read = section.ReadServiceForced("Meter", null, false);
            Assert.True(read.Success, read.ErrorInfo);
            var smtp = Assert.IsType<CSectionContentSMTPClientD70>(read.Value);

            smtp.SMTPServerIPAddress = "192.168.1.25";
            ICmdResult written = section.WriteServiceForced("Meter", smtp, null);

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(0xC0A8, _slave.HoldingRegisters[4026]);
            Assert.Equal(0x0119, _slave.HoldingRegisters[4027]);
        }

        // The system alarms of a Profibus A40 sit eight registers a slot, the slot fixed by the
        // alarm's type (word 5; phase overload L1 in slot 0). An unused slot reads as an alarm of
        // no type; the list written back as read leaves the phase overload L1 alarm as it was.
        [Fact]
        public void SystemAlarmsWrittenBackAsReadKeepThePhaseOverloadAlarm()
        {
            _slave.HoldingRegisters[50006] = 200;
            _slave.HoldingRegisters[4001] = 2;
            _slave.HoldingRegisters[4005] = (ushort)SystemAlarmType.phaseOverloadL1;
            _slave.HoldingRegisters[4013] = (ushort)SystemAlarmType.noSystemAlarm;
            var meter = AddMeter(Service("Alarms", "DirisValueSystemAlarmsConfigurationNewA40Profibus", "StartAddress='4000' Len='8'", "ICfgSectionSystemAlarms",
                "<Param Address='4000' Length='8' NumberofAlarms='2' SupportedJBusVersion='200'/>"));
            IService section = meter.FindService("ICfgSectionSystemAlarms");

            ICmdResult read = section.ReadServiceForced("Meter", null, false);
            Assert.True(read.Success, read.ErrorInfo);
            ICmdResult written = section.WriteServiceForced("Meter", read.Value, null);

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(2, _slave.HoldingRegisters[4001]);
            Assert.Equal((ushort)SystemAlarmType.phaseOverloadL1, _slave.HoldingRegisters[4005]);
        }

        // A U30's recorded values: the network entries (AddressNetwork) and the loads' entries
        // (Address), three words an entry. When the loads' block cannot be read, the read fails
        // rather than answering every load empty.
        [Fact]
        public void AValuesRecordingReadFailsWhenTheLoadsCannotBeRead()
        {
            var meter = AddMeter(Service("Recording", "DirisValueValuesRecordingConfigurationU30", "StartAddress='65520' Len='30'", "ICfgSectionContentValuesRecording",
                "<Param Address='65520' Length='30' NumberOfLoads='2' MaxPoint='10' AddressNetwork='4000' LengthNetwork='30' MaxPointNetwork='10' AddressLogSize='5000' LengthLogSize='2'/>"));

            ICmdResult read = meter.FindService("ICfgSectionContentValuesRecording").ReadServiceForced("Meter", null, false);

            Assert.False(read.Success);
        }

        #region Analog alarms of an IO10 module and the ATyS p engine exerciser

        private IService AddIO10AnalogAlarms()
        {
            return AddMeter(Service("Alarms", "DirisValueAnalogAlarmsConfigurationIO10", "StartAddress='4000' Len='33'", "ICfgSectionAnalogAlarms",
                "<Param Address='4000' Length='33' OccurencesOffset='40' NumberofAlarms='2'/>")).FindService("ICfgSectionAnalogAlarms");
        }

        // An IO10 analog alarm block: service id in words 5-6, its zero-based instance in word 7.
        // A partial meter chosen from the services list by its suffixed name (IPartialMeter3) is
        // written as instance 2, whatever instance the alarm held before.
        [Fact]
        public void AnIO10AlarmOnASuffixedServiceWritesItsInstance()
        {
            var alarms = new CSectionContentAlarmsB30 { Alarms = new List<CAlarmB30> { new CAnalogAlarmB30 { ServiceID = "IPartialMeter3", InstanceIndex = 0 } } };

            ICmdResult written = AddIO10AnalogAlarms().WriteServiceForced("Meter", alarms, null);

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(2, _slave.HoldingRegisters[4007]);
        }

        // An alarm with no service after one on instance 3 writes no service and instance 0 in its
        // own block (40 words further), not the first alarm's.
        [Fact]
        public void AnIO10AlarmWithNoServiceWritesNoneAfterOneWithAService()
        {
            var alarms = new CSectionContentAlarmsB30 { Alarms = new List<CAlarmB30>
            {
                new CAnalogAlarmB30 { ServiceID = "IVoltage", InstanceIndex = 3 },
                new CAnalogAlarmB30()
            } };

            ICmdResult written = AddIO10AnalogAlarms().WriteServiceForced("Meter", alarms, null);

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(3, _slave.HoldingRegisters[4007]);
            Assert.Equal(0, _slave.HoldingRegisters[4047]);
        }

        // The engine exerciser of an ATyS p: four schedules of 11 words (the mode first), then the
        // minimum run time, written as one block. An empty (null) first schedule leaves its words
        // at zero and the others still reach their own slots.
        [Fact]
        public void ExerciserSchedulesAfterAnEmptyOneAreWritten()
        {
            var meter = AddMeter(Service("Exerciser", "DirisValueEngineExerciserATySP", "StartAddress='5000' Len='45'", "ICfgSectionContentExerciser",
                "<Param Address='5000' Length='45'/>"));
            var exerciser = new CSectionContentEngineExerciser { MinIdealTimeToRun = 30 };
            exerciser.CustomList.Add(null);
            exerciser.CustomList.Add(new CfgEngineExerciser { CustomMode = SwitchCustomMode.ForTOL });
            exerciser.CustomList.Add(new CfgEngineExerciser { CustomMode = SwitchCustomMode.ForTOF });
            exerciser.CustomList.Add(new CfgEngineExerciser { CustomMode = SwitchCustomMode.ForTOL });

            ICmdResult written = meter.FindService("ICfgSectionContentExerciser").WriteServiceForced("Meter", exerciser, null);

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(new ushort[] { 0, 1, 2, 1 }, new[] { 5000, 5011, 5022, 5033 }.Select(a => _slave.HoldingRegisters[a]));
            Assert.Equal(30, _slave.HoldingRegisters[5044]);
        }

        #endregion

        #region Writes that fail part way, a short password table and a power history at a fractional rate

        // A Diris A60 with two input/output modules (0x20 in two option slots from 0x0102) writes
        // its first two output alarms to Address and the next two to Address2; when the first
        // block cannot be written (it runs past the meter's registers) the write fails.
        [Fact]
        public void AnA60OutputAlarmsWriteFailsWhenTheFirstBlockIsNotWritten()
        {
            _slave.HoldingRegisters[0x0102] = 0x20;
            _slave.HoldingRegisters[0x0103] = 0x20;
            var meter = AddMeter(Service("Alarms", "DirisValueOutputAlarmsConfigurationA60", "StartAddress='4000' Len='16'",
                "ICfgSectionOutputAlarms", "<Param Address='65530' Length='16' Address2='4000' Length2='16'/>"));
            var alarms = new CSectionContentOutputAlarmsA60 { OutputAlarms = Enumerable.Range(0, 4).Select(i => (CfgOutputAlarm)new CfgOutputAlarmA60()).ToList() };

            ICmdResult written = meter.FindService("ICfgSectionOutputAlarms").WriteServiceForced("Meter", alarms, null);

            Assert.False(written.Success);
        }

        /// <summary>
        /// A meter as AddMeter's, on another slave stand-in whose registers end before the given
        /// address, so that a write there is refused.
        /// </summary>
        private static ModBusTcpDevice AddMeterOn(ModbusSlave slave, string servicesXml)
        {
            var cfg = new DeviceConfig
            {
                Name = "Meter",
                TypeName = "DIRIS_V1",
                DriverConfig = new DriverEtherCfg { IpAddress = "127.0.0.1", Port = slave.Port },
                ProtoConfig = new ProtocolModBusCfg { SlaveAddr = 5 }
            };
            return PluginDevices.Add<ModBusTcpDevice>(cfg, servicesXml);
        }

        // An E53 writes its resets to the mode registers (57888-57892), then 40512 and 1024. A
        // peak reset on a meter that refuses 57888 fails, though the later registers are written.
        [Fact]
        public void AnE53ResetFailsWhenAModeRegisterIsRefused()
        {
            using (var slave = new ModbusSlave(0, 57888).Start())
            {
                var meter = AddMeterOn(slave, Service("Reset", "DirisValueResetServicesE53", "StartAddress='1024' Len='1'", "IResetServices"));

                ICmdResult written = Reset(meter.FindService("IResetServices"), typeof(Rennetix.Services.Statistic.IPAvgMaxPositivInst));

                Assert.False(written.Success);
            }
        }

        // A U16 power history record (4 words) is scaled by the header's rate: power 123 at 3/2
        // is 184.5 W, not 184.
        [Fact]
        public void APowerHistoryKeepsTheFractionOfItsRate()
        {
            uint seconds = (uint)(DateTime.Today.AddDays(-1) - new DateTime(2000, 1, 1)).TotalSeconds;
            ushort[] header = { 0, 1, 4, 0, 0, 900, 3, 2 };
            Array.Copy(header, 0, _slave.HoldingRegisters, 200, header.Length);
            ushort[] record = { (ushort)(seconds >> 16), (ushort)seconds, 0, 123 };
            Array.Copy(record, 0, _slave.HoldingRegisters, 400, record.Length);
            var meter = AddMeter(Service("PHistory", "DirisValuePHistoryPMD", "StartAddress='200' Len='8'", "IPPositiveHistory",
                "<Param AddressCommandArea='100' AddressHeaderArea='200' AddressDataArea='400' AddressNetworkCnx='300' NetworkCnxLength='9'/>"));

            ICmdResult read = meter.FindService("IPPositiveHistory").ReadServiceForced("Meter", null, false);

            Assert.True(read.Success, read.ErrorInfo);
            var item = Assert.IsType<CHistoryPower>(Assert.Single(Assert.IsType<CHistory>(read.Value).History));
            Assert.Equal(184.5, ((CP)item.Power).Watts, 3);
        }

        // Two IO10 analog alarms: the first block (65530) runs past the meter's registers, the
        // second (40 words on, 34 once the address wraps) is written. The write fails.
        [Fact]
        public void AnIO10AlarmWriteFailsWhenAnEarlierBlockIsRefused()
        {
            var meter = AddMeter(Service("Alarms", "DirisValueAnalogAlarmsConfigurationIO10", "StartAddress='4000' Len='33'", "ICfgSectionAnalogAlarms",
                "<Param Address='65530' Length='33' OccurencesOffset='40' NumberofAlarms='2'/>"));
            var alarms = new CSectionContentAlarmsB30 { Alarms = new List<CAlarmB30> { new CAnalogAlarmB30(), new CAnalogAlarmB30() } };

            ICmdResult written = meter.FindService("ICfgSectionAnalogAlarms").WriteServiceForced("Meter", alarms, null);

            Assert.False(written.Success);
        }

        // A D70 whose password table is shorter than ten words (LengthPassword 5) gets the
        // password cut to that table ("secret": "se" is 0x7365), and the settings are written.
        [Fact]
        public void AnSmtpPasswordIsWrittenToAShortPasswordTable()
        {
            var meter = AddMeter(Service("Smtp", "DirisValueSMTPClientConfigurationD70", "StartAddress='4000' Len='57'", "ICfgSectionContentSMTPClient",
                "<Param Address='4000' Length='57' AddressEmail='5000' LengthEmail='103' AddressPassword='6000' LengthPassword='5'/>"));
            IService section = meter.FindService("ICfgSectionContentSMTPClient");
            var smtp = Assert.IsType<CSectionContentSMTPClientD70>(section.ReadServiceForced("Meter", null, false).Value);

            smtp.Password = "secret";
            ICmdResult written = section.WriteServiceForced("Meter", smtp, null);

            Assert.True(written.Success, written.ErrorInfo);
            Assert.Equal(0x7365, _slave.HoldingRegisters[6000]);
        }

        // A tariff in progress written to a meter that does not answer (its slave stopped): the
        // unlock, the write and the save fail, and so does the write of the tariff.
        [Fact]
        public void ATariffWrittenToAMeterThatDoesNotAnswerFails()
        {
            var meter = AddMeter(Service("Tariff", "DirisValueTariffInProgressNM", "StartAddress='4000' Len='1'", "ITariffInProgress",
                "<Param TariffCount='4000' LenTariffCount='1' TariffInProgress='4001' LenTariffInProgress='1' TariffInProgressWrite='4002' LenTariffInProgressWrite='1'/>"));
            _slave.Dispose();

            ICmdResult written = meter.FindService("ITariffInProgress").WriteServiceForced("Meter", new CTariffInProgress { CurrentTariffNumber = 2 }, null);

            Assert.False(written.Success);
        }

        // An initial output state is written at its frame's address (0xF000) and then saved (0xA1
        // to 0xE200). On a meter that refuses the output's register the write fails, though the
        // save is taken.
        [Fact]
        public void AnInitialOutputStateWriteFailsWhenTheOutputIsRefused()
        {
            using (var slave = new ModbusSlave(0, 0xE201).Start())
            {
                var meter = AddMeterOn(slave,
                    "<Frames><ArrayOfFrame><Frame><Name>Outputs</Name><StartAddr>61440</StartAddr><Length>1</Length></Frame></ArrayOfFrame></Frames>" +
                    Service("Outputs", "DirisValueInitialOutputState", "Frame='Outputs' StartAddress='0' Len='1'", "IInitialOutputStates",
                        "<Param AlarmsAddressesPerOutputSetting='0'/>").Replace("ServiceModBusCfg'", "ServiceModBusFrameCfg'"));
                var states = new CInitialOutputStates();
                states.InitialOutputStates.Add(new CInitialOutputState(true, true));

                ICmdResult written = meter.FindService("IInitialOutputStates").WriteServiceForced("Meter", states, null);

                Assert.False(written.Success);
                Assert.Equal(0xA1, slave.HoldingRegisters[0xE200]);
            }
        }

        #endregion
    }
}
