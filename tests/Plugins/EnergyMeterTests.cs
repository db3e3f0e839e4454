using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Stubs;
using Xunit;

namespace Rennetix.Tests.Plugins
{
    public class EnergyMeterTests
    {
        private const string ModbusService = "<Service Assembly='Rennetix.ProtocolModBus.dll' Class='Rennetix.ProtocolModBus.ServiceModBusCfg'>";

        private static CEa ReadEnergy(ModbusSlave slave, string name, string valueClass, string assembly)
        {
            var cfg = PluginDevices.ModbusTcp(name, slave.Port);
            var device = PluginDevices.Add<ModBusTcpDevice>(cfg,
                ModbusService + "<Config Name='ActiveEnergy' Assembly='" + assembly + "' Class='" + valueClass + "' StartAddress='100' Len='4' FunctionCode='3'>" +
                "<TypeList><Type ServiceName='IEa'/></TypeList></Config></Service>");

            var result = device.FindService("IEa").ReadServiceForced(name, null, true);
            Assert.True(result.Success, result.ToString());
            return Assert.IsType<CEa>(result.Value);
        }

        // An ENERIUM 50 gives its active energy counter as Wh remainder (registers 100-101) and
        // whole MWh (registers 102-103).
        [Fact]
        public void AnEnerdisMeterGivesItsActiveEnergyCounter()
        {
            using (var slave = new ModbusSlave().Start())
            {
                slave.HoldingRegisters[101] = 345;
                slave.HoldingRegisters[102] = 1;
                slave.HoldingRegisters[103] = 12;
                var ea = ReadEnergy(slave, "Enerium1", "Rennetix.EnerdisDevices.ServiceValueEaENERIUM50", "Rennetix.EnerdisDevices.dll");
                Assert.Equal(65548UL * 1000000 + 345, ea.Wh);
                Assert.Equal(999999999999UL, ea.MaxWhValue);
            }
        }

        // A PM800 gives its counter in base-10000 groups, lowest first.
        [Fact]
        public void AZallanexMeterGivesItsActiveEnergyCounter()
        {
            using (var slave = new ModbusSlave().Start())
            {
                slave.HoldingRegisters[100] = 5;
                slave.HoldingRegisters[101] = 1234;
                slave.HoldingRegisters[102] = 1;
                var ea = ReadEnergy(slave, "PM800-1", "Rennetix.ZallanexDevices.ServiceValueEaPM800", "Rennetix.ZallanexDevices.dll");
                Assert.Equal(112340005UL, ea.Wh);
            }
        }
    }
}
