using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Serialization;
using Rennetix.Driver;
using Rennetix.DriverEther;
using Rennetix.DriverSerial;
using Xunit;

namespace Rennetix.Tests.Device
{
    public class DriverTests
    {
        [Fact]
        public void TcpDriverExchangesTextWithADevice()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var cfg = new DriverEtherCfg { IpAddress = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port };
                var driver = (DriverTcp)DriverTcpMgr.Instance.GetDriver(cfg, typeof(DriverTcp));
                Assert.True(driver.Connect());
                using (var device = listener.AcceptTcpClient())
                {
                    var stream = device.GetStream();
                    driver.Send("READ\n");
                    var request = new byte[5];
                    Assert.Equal(5, stream.Read(request, 0, 5));
                    Assert.Equal("READ\n", Encoding.ASCII.GetString(request));

                    var reply = Encoding.ASCII.GetBytes("230.5\r\nNEXT");
                    stream.Write(reply, 0, reply.Length);
                    Assert.Equal("230.5", driver.Receive("\r\n"));
                    // Nothing after the terminator was taken; without a terminator the read times out.
                    Assert.Null(driver.Receive("\r\n"));
                }
                driver.Disconnect();
                Assert.False(driver.IsConnected);
                driver.OneLessDeviceForThisDriver();
            }
            finally
            {
                listener.Stop();
            }
        }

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

        [Fact]
        public void DriverConfigurationsSurviveTheNetworkFileRoundTrip()
        {
            var serializer = new XmlSerializer(typeof(DriverCfg[]),
                new[] { typeof(DriverSerialCfg), typeof(DriverEtherCfg), typeof(DriverEtherSNMPCfg) });
            var ether = new DriverEtherCfg { IpAddress = "127.0.0.1", Port = 502 };
            var serial = new DriverSerialCfg { Port = "/dev/ttyUSB0", BaudRate = 19200, Parity = Parity.Even, StopBits = StopBits.Two, DataBits = 7 };

            var text = new StringWriter();
            serializer.Serialize(text, new DriverCfg[] { ether, serial });
            var read = (DriverCfg[])serializer.Deserialize(new StringReader(text.ToString()));

            var etherRead = Assert.IsType<DriverEtherCfg>(read[0]);
            Assert.Equal(new IPEndPoint(IPAddress.Loopback, 502), etherRead.IpEndPoint);
            Assert.Equal(ether.GetDriverId(), etherRead.GetDriverId());
            var serialRead = Assert.IsType<DriverSerialCfg>(read[1]);
            Assert.True(serial.HaveSameConfigurationThan(serialRead));
        }
    }
}
