using Rennetix.Services;
using Rennetix.Tests.DCS;
using Xunit;

namespace Rennetix.Tests.Plugins
{
    public class UpsTests : IClassFixture<DeviceCommunicationProcess>
    {
        private readonly DeviceCommunicationProcess _dcs;

        public UpsTests(DeviceCommunicationProcess dcs)
        {
            _dcs = dcs;
        }

        // A JBus UPS (the shipped Ups1, through the started service) gives its output voltage in
        // volts and its frequency in tenths of a hertz, one holding register each (50 and 51).
        [Fact]
        public void AUpsGivesItsVoltageAndFrequency()
        {
            _dcs.Slave.HoldingRegisters[50] = 231;
            _dcs.Slave.HoldingRegisters[51] = 499;
            using (var client = new DCSClient.ConcWCFClientTCP("127.0.0.1:" + _dcs.Port))
            {
                var service = client.InitService(new Callbacks());

                ICmdResult voltage = service.ReadServiceForced("Ups1", "IVoltage", null);
                ICmdResult frequency = service.ReadServiceForced("Ups1", "IFreq", null);

                Assert.True(voltage.Success, voltage.ErrorInfo);
                Assert.Equal(231, Assert.IsType<CU>(voltage.Value).Volts, 3);
                Assert.True(frequency.Success, frequency.ErrorInfo);
                Assert.Equal(49.9, Assert.IsType<CFreq>(frequency.Value).Hz, 3);
            }
        }
    }
}
