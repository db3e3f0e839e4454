using System;
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Tests.Plugins;
using Stubs;
using Xunit;
using ModbusProtocol = Rennetix.ProtocolModBus.ProtocolModBus;

namespace Rennetix.Tests.Protocols
{
    public class ModbusTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// started slave, which Dispose stops.
        /// </summary>
        private readonly ModbusSlave _slave = new ModbusSlave().Start();

        public void Dispose()
        {
            _slave.Dispose();
        }

        /// <summary>
        /// A Modbus device on the slave stand-in, added as the concentrator adds it, with one
        /// service (IVoltage, a Diris value: registers decoded by the service's type, unit and
        /// scale): its protocol and that service's configuration.
        /// </summary>
        private ModbusProtocol Connect(bool rtu, string attributes, out ServiceModBusCfg service)
        {
            _slave.Rtu = rtu;
            var cfg = new DeviceConfig
            {
                Name = "Meter",
                TypeName = "METER_V1",
                DriverConfig = new DriverEtherCfg { IpAddress = "127.0.0.1", Port = _slave.Port },
                ProtoConfig = new ProtocolModBusCfg { SlaveAddr = 5 }
            };
            // The test's attributes are spliced into the Config element unchanged, so each test
            // sets the address, length and function code it needs.
            string services = "<Service Assembly='Rennetix.ProtocolModBus.dll' Class='Rennetix.ProtocolModBus.ServiceModBusCfg'>" +
                "<Config Name='Voltage' Assembly='Rennetix.DirisDevice.dll' Class='Rennetix.DirisDevice.DirisValueAG' " + attributes + ">" +
                "<TypeList><Type ServiceName='IVoltage'/></TypeList></Config></Service>";
            // The cast to BaseDevice gives both branches of the conditional one type.
            BaseDevice device = rtu ? (BaseDevice)PluginDevices.Add<ModBusRTUTcpDevice>(cfg, services) : PluginDevices.Add<ModBusTcpDevice>(cfg, services);
            // The service is found under the ServiceName from the TypeList; its configuration is
            // what ReadServiceForced and WriteServiceForced take.
            service = (ServiceModBusCfg)device.FindService("IVoltage").Cfg;
            return (ModbusProtocol)device.Protocol;
        }

        [Fact]
        public void AHoldingRegisterServiceIsReadAndConverted()
        {
            // With 0 in register 100 and 2305 in register 101, the expected 230.5 is the
            // two-register unsigned value 2305 with Scale 10 applied.
            _slave.HoldingRegisters[100] = 0x0000;
            _slave.HoldingRegisters[101] = 2305;
            var protocol = Connect(true, "StartAddress='100' Len='2' FunctionCode='3' Type='INT_LONG_UNSIGN' Unit='V' Scale='10'", out var cfg);

            ICmdResult result = protocol.ReadServiceForced("Meter", cfg);

            Assert.True(result.Success, result.ErrorInfo);
            Assert.Equal("230.5", result.Value.Value);
        }

        [Fact]
        public void ARegisterIsWritten()
        {
            var protocol = Connect(false, "StartAddress='200' Len='1'", out var cfg);

            // One ushort for the one-register service at address 200.
            ICmdResult result = protocol.WriteServiceForced("Meter", cfg, new ModBusValue(new ushort[] { 42 }));

            Assert.True(result.Success, result.ErrorInfo);
            Assert.Equal(42, _slave.HoldingRegisters[200]);
        }

        [Fact]
        public void AnExceptionReplyGivesTheErrorResult()
        {
            // Past the end of the slave's table: the slave answers with exception 2.
            var protocol = Connect(false, "StartAddress='9995' Len='10' FunctionCode='3'", out var cfg);

            ICmdResult result = protocol.ReadServiceForced("Meter", cfg);

            Assert.False(result.Success);
            // The message names slave 5, the SlaveAddr given in Connect.
            Assert.Equal((int)CmdResultCode.Error__Timeout, result.ErrorCode);
            Assert.Equal("Unable to read the data for slave 5", result.ErrorInfo);
        }

        // A user-defined string service is added with the length asked for: four registers.
        [Fact]
        public void AUserDefinedStringServiceIsAddedWithItsLength()
        {
            Connect(false, "StartAddress='200' Len='1'", out _);
            // The device added by Connect is found again by its name, Meter.
            var device = (Rennetix.ProtocolModBus.ModBusDevice)Rennetix.Concentrator.SingDevices.SingDevices.Instance.GetDeviceByName("Meter");

            try
            {
                device.AddService(new ServiceConfigurationModbusDto { DeviceName = "Meter", ServiceName = "IName", FrameName = "User", StartAddress = 10, Length = 4, FunctionCode = 3, DataType = DataType.STR });

                // The added service is expected under its ServiceName with the suffix _Index1, its
                // length kept as the four registers asked for.
                var service = device.FindService("IName_Index1");
                Assert.NotNull(service);
                Assert.Equal(4, ((ServiceModBusFrameCfgAG)service.Cfg).Len);
            }
            finally
            {
                // The user's services are kept in a file beside the program; it goes with them.
                device.UnloadServices(true);
            }
        }
    }
}
