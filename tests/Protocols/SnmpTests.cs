using System;
using System.Xml.Linq;
using Dart.Snmp;
using Dart.Snmp.SimpleType;
using Rennetix.DriverEther;
using Rennetix.Protocol;
using Rennetix.ProtocolSNMP;
using Rennetix.ProtocolSNMP.Device;
using Rennetix.ProtocolSNMP.Service;
using Rennetix.Services;
using Stubs;
using Xunit;
using SnmpProtocol = Rennetix.ProtocolSNMP.ProtocolSNMP;

namespace Rennetix.Tests.Protocols
{
    public class SnmpTests : IDisposable
    {
        private const string SysName = "1.3.6.1.2.1.1.5.0";

        private readonly SnmpAgent _agent = new SnmpAgent().Start();
        private readonly ServiceCache _cache = ServiceCache.Install();
        private readonly ServiceSNMPCfg _service = new ServiceSNMPCfg(XElement.Parse("<Config Name='Name' OIDList='" + SysName + "'><TypeList><Type ServiceName='ISysName'/></TypeList></Config>"));

        /// <summary>An SNMP device on the agent stand-in, built as the SNMP devices build theirs.</summary>
        private class Agent : SNMPDevice
        {
            public Agent(DriverEtherCfg driverCfg, ProtocolSNMPCfg protoCfg)
                : base(DriverSNMPMgr.Instance.GetDriver(driverCfg) as DriverSNMP, protoCfg) { }
        }

        public SnmpTests()
        {
            _agent.Values[SysName] = new OctetString("UPS-1");
        }

        public void Dispose()
        {
            _agent.Dispose();
        }

        private SnmpProtocol Connect()
        {
            var driverCfg = new DriverEtherCfg { IpAddress = "127.0.0.1", Port = _agent.Port };
            var protoCfg = new ProtocolSNMPCfg { SNMPVersion = Rennetix.ProtocolSNMP.SnmpVersion.Two, ReadCommunity = "public", WriteCommunity = "private" };
            return (SnmpProtocol)new Agent(driverCfg, protoCfg).Protocol;
        }

        [Fact]
        public void AValueIsReadFromTheAgent()
        {
            var value = new SNMPValue();
            _cache.Add("ISysName", value, () => new CValueAG("ISysName", value.ToString()));

            ICmdResult result = Connect().ReadServiceForced("Ups", _service);

            Assert.True(result.Success, result.ErrorInfo);
            Assert.Equal("UPS-1", result.Value.Value);
        }

        [Fact]
        public void AValueIsSetOnTheAgent()
        {
            var value = new SNMPValue { Variable = new Variable(SysName, new OctetString("UPS-2")) };

            ICmdResult result = Connect().WriteServiceForced("Ups", _service, value);

            Assert.True(result.Success, result.ErrorInfo);
            Assert.Equal("UPS-2", _agent.Values[SysName].ToString());
        }
    }
}
