using Rennetix.DriverSerial;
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
    }
}
