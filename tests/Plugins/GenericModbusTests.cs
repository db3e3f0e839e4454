/*
 * Reads user-defined values from a generic Modbus TCP device backed by a local Modbus slave. Each
 * test starts a slave, builds a device through PluginDevices with a one-value service
 * configuration and takes its IReadProtocol service. It then calls ReadServiceForced with a
 * CReadModbusGenericParam naming the function code, start address, length and data type. The
 * checks cover a decoded typed value with its unit, an exception reply turned into a read error
 * and captured by an in-memory log4net appender, and the refusal of data types that do not fit the
 * request. Each test uses its own device name.
 */
using System.Linq;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Rennetix.GenericModbus;
using Rennetix.Modules;
using Rennetix.Services;
using Stubs;
using Xunit;

namespace Rennetix.Tests.Plugins
{
    /// <summary>
    /// No fixture is shared: each test starts and disposes its own slave, so no register values
    /// carry over between tests.
    /// </summary>
    public class GenericModbusTests
    {
        /// <summary>
        /// The XML gives a default value of holding register 0, length 1, function code 3 and unit
        /// V. The parameters passed at read time replace it, as the kW unit in the first test's
        /// result shows.
        /// </summary>
        private static IService GenericService(ModbusSlave slave, string name)
        {
            var cfg = PluginDevices.ModbusTcp(name, slave.Port);
            var device = PluginDevices.Add<GenericModBusTcpDevice>(cfg,
                "<Service Assembly='Rennetix.ProtocolModBus.dll' Class='Rennetix.ProtocolModBus.ServiceModBusCfg'>" +
                "<Config Name='Generic' Assembly='Rennetix.GenericModbus.dll' Class='Rennetix.GenericModbus.GenericModbusDeviceValue' StartAddress='0' Len='1' FunctionCode='3'>" +
                "<TypeList><Type ServiceName='IReadProtocol'/></TypeList><Param Unit='V'/></Config></Service>");
            return device.FindService("IReadProtocol");
        }

        // The user asks for a value of his own: function code, address, length and data type.
        [Fact]
        public void AUserDefinedModbusValueIsReadFromTheDevice()
        {
            using (var slave = new ModbusSlave().Start())
            {
                // Read as one 32-bit signed value high word first, 0xFFFF then 0xFFFE give
                // 0xFFFFFFFE, which is -2. Low word first would give -65537 instead.
                slave.InputRegisters[20] = 0xFFFF;
                slave.InputRegisters[21] = 0xFFFE;
                var service = GenericService(slave, "Generic1");

                // Function code 4 reads input registers, where the values were written. Two
                // registers make the 32 bits a SignedInt needs.
                var request = new CReadModbusGenericParam { FunctionCode = 4, StartAddress = 20, Len = 2, DataType = DataType.SignedInt, Unit = "kW", ServiceLabel = "L1.kW" };
                var result = service.ReadServiceForced("Generic1", request, true);

                Assert.True(result.Success, result.ToString());
                var value = Assert.IsType<CReadProtocol>(result.Value);
                Assert.Equal("kW", value.Unit);
                Assert.Equal(-2, Assert.IsType<CInt>(value.CObjectValue).TypedValue);
            }
        }

        // A signed byte keeps its sign: 0xF6 in the register reads as -10.
        [Fact]
        public void ANegativeSignedByteIsRead()
        {
            using (var slave = new ModbusSlave().Start())
            {
                // Only the low byte is set. 0xF6 is 246, and as a signed byte it is 246 - 256 =
                // -10.
                slave.HoldingRegisters[30] = 0x00F6;
                var service = GenericService(slave, "Generic4");

                var request = new CReadModbusGenericParam { FunctionCode = 3, StartAddress = 30, Len = 1, DataType = DataType.SignedByte };
                var result = service.ReadServiceForced("Generic4", request, true);

                Assert.True(result.Success, result.ToString());
                var value = Assert.IsType<CReadProtocol>(result.Value);
                Assert.Equal(-10, Assert.IsType<CSByte>(value.CObjectValue).TypedValue);
            }
        }

        // An address past the slave's table gets exception reply 2; the read ends in the
        // no-connection error and the reply is logged as an illegal data address.
        [Fact]
        public void AnExceptionReplyGivesTheReadError()
        {
            // The cast gives access to AddAppender. Marking the repository configured is needed
            // because a log4net hierarchy that is not configured discards every event.
            var logger = (log4net.Repository.Hierarchy.Logger)log4net.LogManager.GetLogger(typeof(ProtocolGenericModBus)).Logger;
            var log = new MemoryAppender();
            logger.AddAppender(log);
            logger.Repository.Configured = true;
            try
            {
                using (var slave = new ModbusSlave(0, 100).Start())
                {
                    var service = GenericService(slave, "Generic2");

                    // Function code 1 reads coils, and address 150 is the one the test expects the
                    // slave to refuse with exception 2.
                    var request = new CReadModbusGenericParam { FunctionCode = 1, StartAddress = 150, Len = 1, DataType = DataType.Bool };
                    var result = service.ReadServiceForced("Generic2", request, true);

                    Assert.False(result.Success);
                    // The exception reply surfaces only as the no-connection code, so the log line
                    // is the only place that names its cause.
                    Assert.Equal((int)CmdReadReturnCode.ErrorNoConx, result.ErrorCode);
                    Assert.Contains(log.GetEvents(), e => e.RenderedMessage.Contains("ExceptionCode::2::MESSAGE::Illegal data address!"));
                }
            }
            finally
            {
                // The logger is static for its type, so the appender is removed to stop it
                // collecting events from later tests.
                logger.RemoveAppender(log);
            }
        }

        // The data type must fit the function code and the length asked for.
        [Fact]
        public void ADataTypeThatDoesNotFitTheRequestIsRefused()
        {
            using (var slave = new ModbusSlave().Start())
            {
                var service = GenericService(slave, "Generic3");

                // Function code 1 returns bits, so a Float is refused with ErrorUnknown and a
                // message naming the type.
                var bitsAsNumber = service.ReadServiceForced("Generic3", new CReadModbusGenericParam { FunctionCode = 1, StartAddress = 0, Len = 1, DataType = DataType.Float }, true);
                Assert.Equal((int)CmdReadReturnCode.ErrorUnknown, bitsAsNumber.ErrorCode);
                Assert.Contains("'Float' is not authorized", bitsAsNumber.ErrorInfo);

                // A Word covers one register, so a length of 2 is refused in the same way.
                var wordTooLong = service.ReadServiceForced("Generic3", new CReadModbusGenericParam { FunctionCode = 3, StartAddress = 0, Len = 2, DataType = DataType.Word }, true);
                Assert.Equal((int)CmdReadReturnCode.ErrorUnknown, wordTooLong.ErrorCode);
            }
        }
    }
}
