using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Stubs;
using Xunit;
using ModbusProtocol = Rennetix.ProtocolModBus.ProtocolModBus;

namespace Rennetix.Tests.Protocols
{
    public class ModbusTests : IDisposable
    {
        private readonly ModbusSlave _slave = new ModbusSlave().Start();
        private readonly ServiceCache _cache = ServiceCache.Install();

        public void Dispose()
        {
            _slave.Dispose();
        }

        /// <summary>The protocol of a Modbus device on the slave stand-in, built as the device builds it.</summary>
        private ModbusProtocol Connect(bool rtu)
        {
            _slave.Rtu = rtu;
            var cfg = new DeviceConfig
            {
                DriverConfig = new DriverEtherCfg { IpAddress = "127.0.0.1", Port = _slave.Port },
                ProtoConfig = new ProtocolModBusCfg { SlaveAddr = 5 }
            };
            BaseDevice device = rtu ? (BaseDevice)new ModBusRTUTcpDevice(cfg) : new ModBusTcpDevice(cfg);
            return (ModbusProtocol)device.Protocol;
        }

        private static ServiceModBusCfg Service(string attributes)
        {
            return new ServiceModBusCfg(XElement.Parse("<Config Name='Voltage' " + attributes + "><TypeList><Type ServiceName='IVoltage'/></TypeList></Config>"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AHoldingRegisterServiceIsReadAndConverted(bool rtu)
        {
            _slave.HoldingRegisters[100] = 0x0000;
            _slave.HoldingRegisters[101] = 2305;
            var cfg = Service("StartAddress='100' Len='2' FunctionCode='3' Type='INT_LONG_UNSIGN' Unit='V' Scale='10'");
            // The service's value as the Modbus device values keep it: registers, then decoded by
            // the service's type, unit and scale.
            var registers = new ModBusValueAG();
            _cache.Add("IVoltage", registers, () =>
            {
                registers.Initialize(cfg.Unit, cfg.Scale, cfg.Type, cfg.Encoding);
                return new CValueAG("IVoltage", registers.Value);
            });

            ICmdResult result = Connect(rtu).ReadServiceForced("Meter", cfg);

            Assert.True(result.Success, result.ErrorInfo);
            Assert.Equal("230.5", result.Value.Value);
        }

        [Fact]
        public void ARegisterIsWritten()
        {
            var cfg = Service("StartAddress='200' Len='1'");

            ICmdResult result = Connect(false).WriteServiceForced("Meter", cfg, new ModBusValue(new ushort[] { 42 }));

            Assert.True(result.Success, result.ErrorInfo);
            Assert.Equal(42, _slave.HoldingRegisters[200]);
        }

        [Fact]
        public void AnExceptionReplyGivesTheErrorResult()
        {
            // Past the end of the slave's table: the slave answers with exception 2.
            var cfg = Service("StartAddress='9995' Len='10' FunctionCode='3'");

            ICmdResult result = Connect(false).ReadServiceForced("Meter", cfg);

            Assert.False(result.Success);
            Assert.Equal((int)CmdResultCode.Error__Timeout, result.ErrorCode);
            Assert.Equal("Unable to read the data for slave 5", result.ErrorInfo);
        }
    }
}
