/*
 * Runs one end-to-end scenario for an SNMP device. An agent and the Device Communication service
 * are started, and the device is added through the service's client with version 2 and read and
 * write communities. Its product information and its trap-driven alarm are then checked. One local
 * function seeds the agent's three product OIDs before a forced read. Another sends a v1
 * enterprise-specific trap and polls the alarm service until the alarm status matches. The nested
 * using statements release the three disposables in reverse order.
 */
using System;
using System.Linq;
using System.Net;
using Dart.Snmp;
using Dart.Snmp.SimpleType;
using Rennetix.DriverEther;
using Rennetix.ProtocolSNMP;
using Rennetix.Services;
using Rennetix.Tests.DCS;
using Stubs;
using Xunit;

namespace Rennetix.Tests.Plugins
{
    public class SnmpDeviceTests
    {
        /// <summary>
        /// The trailing dot lets a field number be appended to form each OID.
        /// </summary>
        private const string ProductOid = "1.3.6.1.4.1.4555.1.1.20.1.1.";
        private const string UpsTraps = "1.3.6.1.2.1.33.2";

        // An SNMP device of the shipped type, added through the started Device Communication
        // service on the agent stand-in: its product information is read from three OIDs (two
        // sets) and written back to the first and the last, and its type's alarm is raised and
        // cleared by the v1 traps 3 (alarm entry added) and 4 (alarm entry removed).
        [Fact]
        public void AnSnmpDeviceGivesItsProductInformationAndFollowsItsTrapAlarm()
        {
            using (var agent = new SnmpAgent().Start())
            using (var dcs = new DeviceCommunicationProcess())
            using (var client = new DCSClient.ConcWCFClientTCP("127.0.0.1:" + dcs.Port))
            {
                var service = client.InitService(new Callbacks());
                var cfg = service.GetNewDeviceCfg("Snmp1", "GenericSNMP_SNMP");
                ((DriverEtherCfg)cfg.DriverConfig).IpAddress = "127.0.0.1";
                ((DriverEtherCfg)cfg.DriverConfig).Port = agent.Port;
                var proto = (ProtocolSNMPCfg)cfg.ProtoConfig;
                proto.SNMPVersion = Rennetix.ProtocolSNMP.SnmpVersion.Two;
                proto.ReadCommunity = "public";
                proto.WriteCommunity = "private";
                Assert.True(service.AddDevice(cfg));

                string ProductName(params string[] fields)
                {
                    // The three fields sit under suffixes 1, 2 and 4, and the read joins them with
                    // dashes, for example "Integrator", "UPS" and "3000VA" give
                    // Integrator-UPS-3000VA.
                    agent.Values[ProductOid + "1"] = new OctetString(fields[0]);
                    agent.Values[ProductOid + "2"] = new OctetString(fields[1]);
                    agent.Values[ProductOid + "4"] = new OctetString(fields[2]);
                    ICmdResult read = service.ReadServiceForced("Snmp1", "IProductInfo", null);
                    Assert.True(read.Success, read.ErrorInfo);
                    return Assert.IsType<CProductInfo>(read.Value).ProductName;
                }
                Assert.Equal("Integrator-UPS-3000VA", ProductName("Integrator", "UPS", "3000VA"));
                Assert.Equal("Site2-PDU-16A", ProductName("Site2", "PDU", "16A"));

                // The write splits the name at its dashes, so Site3 and 32A land in the first and
                // last OIDs. The middle OID is not checked.
                ICmdResult written = service.WriteServiceForcedValue("Snmp1", "IProductInfo", new CProductInfo { ProductName = "Site3-PDU-32A" }, null);
                Assert.True(written.Success, written.ErrorInfo);
                Assert.Equal("Site3", agent.Values[ProductOid + "1"].ToString());
                Assert.Equal("32A", agent.Values[ProductOid + "4"].ToString());

                bool AlarmFollows(int specificTrap)
                {
                    // GenericTrap 6 marks an enterprise-specific v1 trap, so SpecificTrap carries
                    // the 3 or 4. It is sent to the standard manager trap port on loopback.
                    agent.Send(new TrapMessage { Enterprise = UpsTraps, GenericTrap = 6, SpecificTrap = specificTrap, AgentAddress = IPAddress.Loopback }, new System.Net.IPEndPoint(IPAddress.Loopback, Dart.Snmp.Manager.TrapPort));
                    // The trap is handled asynchronously, so the alarm is polled for up to ten
                    // seconds. Trap 3 expects the status true and trap 4 expects it false.
                    return DeviceCommunicationProcess.WaitFor(() =>
                        ((CBasicAlarms)service.ReadServiceForced("Snmp1", "IBasicAlarms", null).Value).Alarms.Cast<CBasicAlarm>()
                            .Any(alarm => alarm.AlarmID == "SNMP_UPS_ALARM" && alarm.Status == (specificTrap == 3)), TimeSpan.FromSeconds(10));
                }
                Assert.True(AlarmFollows(3));
                // The order matters: trap 4 must clear the alarm that trap 3 has just raised.
                Assert.True(AlarmFollows(4));
            }
        }
    }
}
