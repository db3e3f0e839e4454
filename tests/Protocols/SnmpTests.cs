/*
 * Exercises SNMP reads and writes against an in-process agent. xUnit makes a new instance for each
 * test, so each test gets its own agent seeded with the system name "UPS-1" and disposed
 * afterwards. Connect points a device configuration at that agent's port and adds a generic SNMP
 * device whose one service maps to the system-name OID. The tests then read the seeded value and
 * set a new one through the device's protocol.
 */
extern alias snmpdevice;

using System;
using Dart.Snmp;
using Dart.Snmp.SimpleType;
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.Protocol;
using Rennetix.ProtocolSNMP;
using Rennetix.ProtocolSNMP.Service;
using Rennetix.Services;
using Rennetix.Tests.Plugins;
using Stubs;
using Xunit;
using GenericSNMPDevice = snmpdevice::Rennetix.SNMPDevice.GenericSNMPDevice;
using SnmpProtocol = Rennetix.ProtocolSNMP.ProtocolSNMP;

namespace Rennetix.Tests.Protocols
{
    public class SnmpTests : IDisposable
    {
        private const string SysName = "1.3.6.1.2.1.1.5.0";

        /// <summary>
        /// Field initializers run before the constructor body, so the agent is already started when
        /// its value is seeded and when Connect reads its Port.
        /// </summary>
        private readonly SnmpAgent _agent = new SnmpAgent().Start();

        public SnmpTests()
        {
            _agent.Values[SysName] = new OctetString("UPS-1");
        }

        public void Dispose()
        {
            _agent.Dispose();
        }

        /// <summary>
        /// An SNMP device on the agent stand-in, added as the concentrator adds it, with one
        /// service (ISysName, the system name as a product name): its protocol and that service's
        /// configuration.
        /// </summary>
        private SnmpProtocol Connect(out ServiceSNMPCfg service)
        {
            var cfg = new DeviceConfig
            {
                Name = "Ups",
                TypeName = "UPS_V1",
                DriverConfig = new DriverEtherCfg { IpAddress = "127.0.0.1", Port = _agent.Port },
                ProtoConfig = new ProtocolSNMPCfg { SNMPVersion = Rennetix.ProtocolSNMP.SnmpVersion.Two, ReadCommunity = "public", WriteCommunity = "private" }
            };
            // The service XML gives the one service the name ISysName and binds it to the SysName
            // OID, so the FindService lookup below must use the same name.
            var device = PluginDevices.Add<GenericSNMPDevice>(cfg,
                "<Service Assembly='Rennetix.ProtocolSNMP.dll' Class='Rennetix.ProtocolSNMP.ServiceSNMPCfg'>" +
                "<Config Name='Name' Assembly='Rennetix.SNMPDevice.dll' Class='Rennetix.SNMPDevice.SNMPValueGenericProductInfo' OIDList='" + SysName + "'>" +
                "<TypeList><Type ServiceName='ISysName'/></TypeList></Config></Service>");
            service = (ServiceSNMPCfg)device.FindService("ISysName").Cfg;
            return (SnmpProtocol)device.Protocol;
        }

        [Fact]
        public void AValueIsReadFromTheAgent()
        {
            var protocol = Connect(out var service);

            ICmdResult result = protocol.ReadServiceForced("Ups", service);

            Assert.True(result.Success, result.ErrorInfo);
            // The expected value is the one the constructor seeded.
            Assert.Equal("UPS-1", result.Value.Value);
        }

        [Fact]
        public void AValueIsSetOnTheAgent()
        {
            var value = new SNMPValue { Variable = new Variable(SysName, new OctetString("UPS-2")) };

            ICmdResult result = Connect(out var service).WriteServiceForced("Ups", service, value);

            Assert.True(result.Success, result.ErrorInfo);
            // Reads the agent's stored value directly, so the check does not rely on the
            // protocol's read path.
            Assert.Equal("UPS-2", _agent.Values[SysName].ToString());
        }
    }
}
