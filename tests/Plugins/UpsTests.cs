using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Stubs;
using Xunit;

namespace Rennetix.Tests.Plugins
{
    public class UpsTests
    {
        // A JBus UPS gives its battery capacity in tenths of an amp-hour in one holding register.
        [Fact]
        public void AUpsGivesItsBatteryCapacity()
        {
            using (var slave = new ModbusSlave().Start())
            {
                slave.HoldingRegisters[40] = 655;
                var cfg = PluginDevices.ModbusTcp("Ups1", slave.Port);
                var device = PluginDevices.Add<ModBusTcpDevice>(cfg,
                    "<Service Assembly='Rennetix.ProtocolModBus.dll' Class='Rennetix.ProtocolModBus.ServiceModBusCfg'>" +
                    "<Config Name='BatteryCapacity' Assembly='Rennetix.UPSDevice.dll' Class='Rennetix.UPSDevice.UPSValueJbusPBatteryCapacity' StartAddress='40' Len='1' FunctionCode='3'>" +
                    "<TypeList><Type ServiceName='IAh'/></TypeList></Config></Service>");

                var result = device.FindService("IAh").ReadServiceForced("Ups1", null, true);
                Assert.True(result.Success, result.ToString());
                Assert.Equal(65.5, Assert.IsType<CAh>(result.Value).Ah, 3);
            }
        }
    }
}
