extern alias snmpdevice;

using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Dart.Snmp;
using Dart.Snmp.SimpleType;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.ProtocolSNMP;
using Rennetix.Services;
using Stubs;
using Xunit;
using GenericSNMPDevice = snmpdevice::Rennetix.SNMPDevice.GenericSNMPDevice;

namespace Rennetix.Tests.Plugins
{
    public class SnmpDeviceTests
    {
        private const string SnmpService = "<Service Assembly='Rennetix.ProtocolSNMP.dll' Class='Rennetix.ProtocolSNMP.ServiceSNMPCfg'>";
        private const string Enterprise = "1.3.6.1.4.1.99";

        private static GenericSNMPDevice AddDevice(SnmpAgent agent, string name, DeviceAlarmsAvailable alarms)
        {
            var cfg = GenericSNMPDevice.GetEmptyDeviceConfig();
            cfg.Name = name;
            cfg.TypeName = name + "_V1";
            ((DriverEtherCfg)cfg.DriverConfig).IpAddress = "127.0.0.1";
            ((DriverEtherCfg)cfg.DriverConfig).Port = agent.Port;
            var proto = (ProtocolSNMPCfg)cfg.ProtoConfig;
            proto.SNMPVersion = Rennetix.ProtocolSNMP.SnmpVersion.Two;
            proto.ReadCommunity = "public";
            proto.WriteCommunity = "private";
            // The device's type brings its alarms.
            return PluginDevices.Add<GenericSNMPDevice>(cfg,
                SnmpService + "<Config Name='ProductInfo' Assembly='Rennetix.SNMPDevice.dll' Class='Rennetix.SNMPDevice.SNMPValueGenericProductInfo' OIDList='1.3.6.1.2.1.1.1.0'>" +
                "<TypeList><Type ServiceName='IProductInfo'/></TypeList></Config></Service>" +
                SnmpService + "<Config Name='Alarms' Assembly='Rennetix.SNMPDevice.dll' Class='Rennetix.SNMPDevice.SNMPValueBasicAlarms' OIDList=''>" +
                "<TypeList><Type ServiceName='IBasicAlarms'/></TypeList></Config></Service>", alarms);
        }

        [Fact]
        public void AnSnmpDeviceGivesItsProductInformation()
        {
            using (var agent = new SnmpAgent().Start())
            {
                agent.Values["1.3.6.1.2.1.1.1.0"] = new OctetString("UPS 3000 VA");
                var device = AddDevice(agent, "Snmp1", new DeviceAlarmsAvailable());

                var result = device.FindService("IProductInfo").ReadServiceForced("Snmp1", null, true);

                Assert.True(result.Success, result.ToString());
                Assert.Equal("UPS 3000 VA", Assert.IsType<CProductInfo>(result.Value).ProductName);
            }
        }

        // A device's basic alarms follow its traps: one trap raises an alarm, another clears it.
        [Fact]
        public void AnSnmpDeviceRaisesAndClearsItsBasicAlarmsOnTraps()
        {
            using (var agent = new SnmpAgent().Start())
            {
                var onBattery = new DeviceCoupledTrapAlarmAvailable { AlarmID = "SNMP_UPS_ON_BATTERY", ActivatedAlarmOid = Enterprise + ".5", DisabledAlarmOid = Enterprise + ".6" };
                var device = AddDevice(agent, "Snmp2", new DeviceAlarmsAvailable { DeviceAlarms = new List<DeviceAlarmAvailable> { onBattery } });
                var alarms = device.FindService("IBasicAlarms");

                CBasicAlarm Alarm(int specificTrap)
                {
                    agent.Send(new TrapMessage { Enterprise = Enterprise, GenericTrap = 6, SpecificTrap = specificTrap, AgentAddress = IPAddress.Loopback }, new System.Net.IPEndPoint(IPAddress.Loopback, Dart.Snmp.Manager.TrapPort));
                    for (int i = 0; i < 50; i++)
                    {
                        var value = (CBasicAlarms)alarms.ReadServiceForced("Snmp2", null, true).Value;
                        var alarm = value.Alarms.Cast<CBasicAlarm>().SingleOrDefault();
                        if (alarm != null && alarm.Status == (specificTrap == 5))
                            return alarm;
                        Thread.Sleep(100);
                    }
                    return null;
                }

                Assert.Equal("SNMP_UPS_ON_BATTERY", Alarm(5)?.AlarmID);
                Assert.NotNull(Alarm(6));
            }
        }
    }
}
