using System;
using System.Threading.Tasks;
using Rennetix.DriverSerial;
using Rennetix.ProtocolCommand;
using Xunit;

namespace Rennetix.Tests.Device
{
    public class DriverTests
    {
        // Several slaves on one serial line: Mono cannot open a pseudo-terminal as a serial port
        // (it sets DTR/RTS), so the line itself is not opened here, only shared.
        [Fact]
        public void DevicesOnOneSerialLineShareOneDriverUntilTheLastLeaves()
        {
            var first = new DriverSerialCfg { Port = "/dev/ttyTEST0", BaudRate = 9600 };
            var second = new DriverSerialCfg { Port = "/dev/ttyTEST0", BaudRate = 19200 };

            var driver = DriverSerialMgr.Instance.GetDriver(first, typeof(Rennetix.DriverSerial.DriverSerial));
            Assert.Same(driver, DriverSerialMgr.Instance.GetDriver(second, typeof(Rennetix.DriverSerial.DriverSerial)));
            Assert.Same(second, driver.Config);

            driver.OneLessDeviceForThisDriver();
            Assert.Same(driver, DriverSerialMgr.Instance.GetDriver(first, typeof(Rennetix.DriverSerial.DriverSerial)));
            driver.OneLessDeviceForThisDriver();
            driver.OneLessDeviceForThisDriver();
            Assert.NotSame(driver, DriverSerialMgr.Instance.GetDriver(first, typeof(Rennetix.DriverSerial.DriverSerial)));
            DriverSerialMgr.Instance.OneLessDeviceForThisDriver(first);
        }

        // A command device whose serial port cannot be opened (an adapter unplugged) leaves the
        // line free for the other devices on it.
        [Fact]
        public void AConnectThatFailsLeavesTheSerialLineFree()
        {
            var cfg = new DriverSerialCfg { Port = "/dev/ttyTEST1", BaudRate = 9600 };
            var driver = DriverSerialMgr.Instance.GetDriver(cfg, typeof(CommandSerialDriver));
            try
            {
                var protocol = new Rennetix.ProtocolCommand.ProtocolCommand(driver, new ProtocolCommandCfg());
                Assert.ThrowsAny<Exception>(() => protocol.Connect());

                var other = Task.Run(() =>
                {
                    var taken = driver.GetProtection();
                    if (taken)
                    {
                        driver.ReleaseProtection();
                    }
                    return taken;
                });
                Assert.True(other.Result);
            }
            finally
            {
                DriverSerialMgr.Instance.OneLessDeviceForThisDriver(cfg);
            }
        }
    }
}
