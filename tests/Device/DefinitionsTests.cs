/*
 * Checks device definitions in two ways: the definitions shipped beside the tests, filtered by
 * device type and protocol and filled in with their services from the common catalogue, and a trap
 * alarm parsed from XML, copied, then matched against its two OIDs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Rennetix.DCSDataAccessLayer;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.DCSDataAccessLayer.Serialization;
using Xunit;

namespace Rennetix.Tests.Device
{
    public class DefinitionsTests
    {
        [Fact]
        public void ShippedDeviceDefinitionsComeWithTheirCommonServices()
        {
            // Reads the definition files from the test output folder.
            var services = DeviceServices.GetInstance(AppDomain.CurrentDomain.BaseDirectory);

            // The protocol filter is a case-insensitive part of the definition's Type.
            var modbus = services.GetServiceDefinitions("GenericModbus", "modbustcp");
            var definition = modbus.DeviceTypes.Single().DeviceDefinitions.Single();
            Assert.Equal("Rennetix.GenericModbus.GenericModBusTcpDevice", definition.DevClass);
            Assert.Equal("Rennetix.GenericModbus.dll", definition.DevAssemblyPath);
            var voltage = definition.Services.Single();
            Assert.Equal("IVoltage", voltage.Type);
            Assert.Equal("V", voltage.DefaultUnit);

            // A protocol that no definition has still returns the device type, with an empty list
            // of definitions.
            Assert.Empty(services.GetServiceDefinitions("GenericModbus", "SNMP").DeviceTypes.Single().DeviceDefinitions);
        }

        [Fact]
        public void TrapAlarmsKeepTheirOidsInTheDefinitionsHandedOut()
        {
            const string xml =
                "<DevicesDefinitions xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'><DeviceType><Name>Ups</Name>" +
                "<AvailableAlarmIDList><DeviceAlarm xsi:type='DeviceCoupledTrapAlarmAvailable'>" +
                "<AlarmID>OnBattery</AlarmID><DeviceAlarmID>3</DeviceAlarmID>" +
                "<ActivatedAlarmOid>1.3.6.1.4.1.1.1</ActivatedAlarmOid><DisabledAlarmOid>1.3.6.1.4.1.1.2</DisabledAlarmOid>" +
                "</DeviceAlarm></AvailableAlarmIDList></DeviceType></DevicesDefinitions>";

            var read = DeviceDefinitionParser.DeserializeXml(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            // Copy is what is handed out, so the OIDs must survive the copy, not only the parse.
            var alarm = read.Copy().DeviceTypes.Single().DeviceAlarms.DeviceAlarms.Single();

            var trap = Assert.IsType<DeviceCoupledTrapAlarmAvailable>(alarm);
            Assert.Equal(3, trap.DeviceAlarmID);
            // Either OID identifies the alarm, while only the activated one reports it as
            // activated.
            Assert.True(trap.IsThisDeviceAlarm("1.3.6.1.4.1.1.2"));
            Assert.True(trap.AlarmIsActivated("1.3.6.1.4.1.1.1"));
            Assert.False(trap.AlarmIsActivated("1.3.6.1.4.1.1.2"));
        }
    }
}
