/*
 * Tests that a command device builds its services from an XML definition file. Each test wraps its
 * service elements in a Device root inside a temporary file. It then builds a LineDevice on a
 * serial command driver for a port named after the device, and loads the services the way the
 * concentrator adds a device. The checks go through FindService, BrowseServices and the
 * AssemblyManager and ServiceCfgFactory singletons. Dispose deletes the file after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.DriverSerial;
using Rennetix.Modules;
using Rennetix.Protocol;
using Rennetix.ProtocolCommand;
using Rennetix.Services;
using Xunit;

namespace Rennetix.Tests.Device
{
    public class DeviceCoreTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test writes its own
        /// uniquely named file, and Dispose removes it.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "services-" + Guid.NewGuid().ToString("N") + ".xml");

        /// <summary>A device on a serial command line, built the way the command devices build theirs.</summary>
        private class LineDevice : CommandDevice
        {
            /// <summary>
            /// The driver comes from the DriverSerialMgr singleton, keyed by the driver config and
            /// asked for as a CommandSerialDriver, and the protocol config goes straight to the
            /// base.
            /// </summary>
            public LineDevice(DeviceConfig deviceCfg)
                : base(DriverSerialMgr.Instance.GetDriver(deviceCfg.DriverConfig, typeof(CommandSerialDriver)), deviceCfg.ProtoConfig) { }
        }

        /// <summary>
        /// Only the opening tag of a command service, so each use must be followed by a Config
        /// element and a closing &lt;/Service&gt;, as the test strings are.
        /// </summary>
        private const string CommandService = "<Service Assembly='Rennetix.ProtocolCommand.dll' Class='Rennetix.ProtocolCommand.ServiceCommandCfg'>";

        /// <summary>
        /// Overwrites the instance's one definition file, so a test that adds a second device
        /// replaces the first device's file.
        /// </summary>
        private LineDevice AddDevice(string name, string servicesXml)
        {
            // The given service elements need the Device root to form one XML document.
            File.WriteAllText(_file, "<Device>" + servicesXml + "</Device>");
            // The port carries the device name ("Meter1" gives "/dev/ttyTESTMeter1"), so devices
            // in different tests don't end up on one shared driver the way devices on one port do
            // in DriverTests.
            var port = "/dev/ttyTEST" + name;
            // The driver and the protocol config name the same port.
            var cfg = new DeviceConfig
            {
                Name = name,
                TypeName = "LineMeter_V1",
                DriverConfig = new DriverSerialCfg { Port = port, BaudRate = 9600 },
                ProtoConfig = new ProtocolCommandCfg { Port = port }
            };
            // As the concentrator adds a device: names first, then its services.
            var device = new LineDevice(cfg) { Name = cfg.Name, TypeName = cfg.TypeName, DisplayName = cfg.Name, ServiceDescriptionFile = _file };
            // The device list holds only this device, so services are resolved against it alone.
            device.LoadServices(new System.Collections.Generic.List<BaseDevice> { device });
            return device;
        }

        public void Dispose()
        {
            File.Delete(_file);
        }

        [Fact]
        public void ACommandDeviceLoadsItsServicesFromItsDefinitionFile()
        {
            // Voltage finds its type by service name, Frequency by assembly and full interface
            // name, and Network is a complex service over both.
            var device = AddDevice("Meter1",
                CommandService + "<Config Name='Voltage' Class='' Freq='2000' Compatibility='2'><TypeList><Type ServiceName='IVoltage'/></TypeList></Config></Service>" +
                CommandService + "<Config Name='Frequency' Class='' Access='1' Compatibility='5'><TypeList><Type Assembly='Rennetix.Services.dll' Itf='Rennetix.Services.IFreq'/></TypeList></Config></Service>" +
                "<Service Complex='true'><Config Name='Network'><SubServiceList><S>IVoltage</S><S>IFreq</S></SubServiceList><TypeList><Type ServiceName='IMeasures'/></TypeList></Config></Service>");

            // A plain FindService hands out only services the device's version allows.
            var voltage = device.FindService("IVoltage");
            Assert.IsType<Rennetix.Device.Service>(voltage);
            Assert.IsType<ServiceCommandCfg>(voltage.Cfg);
            Assert.Equal("Meter1", voltage.DeviceName);
            // ServiceName='IVoltage' resolves to the IVoltage interface type.
            Assert.Equal(typeof(IVoltage), voltage.Cfg.ServiceTypeList.Single());
            // Freq='2000' is taken as milliseconds, giving the 2 seconds checked here.
            Assert.Equal(TimeSpan.FromSeconds(2), voltage.Frequency);
            // With no Access attribute, the service is both readable and writable.
            Assert.Equal(ServiceCfg.ACCESS_R | ServiceCfg.ACCESS_W, voltage.Cfg.Access);
            // A service asked for under its frame name is the same service.
            Assert.Same(voltage, device.FindService("Measures.IVoltage"));

            // With no firmware version read, the lowest compatibility (2) stands in for it, so the
            // service needing version 5 is kept but not handed out.
            Assert.Null(device.FindService("IFreq"));
            // Passing false as the third argument returns the service that the plain lookup above
            // held back.
            var frequency = device.FindService("IFreq", null, false);
            Assert.Equal(ServiceCfg.ACCESS_R, frequency.Cfg.Access);
            // With no Freq attribute, the frequency is 10 seconds.
            Assert.Equal(TimeSpan.FromSeconds(10), frequency.Frequency);
            // Version 5 meets Compatibility='5', so the same instance is now handed out.
            device.UpdateDeviceVersion("5", null);
            Assert.Same(frequency, device.FindService("IFreq"));

            // Complex='true' gives a ComplexService with a grouped value strategy, and its
            // sub-service names kept in file order.
            var network = Assert.IsType<ComplexService>(device.FindService("IMeasures"));
            Assert.IsType<GroupedServices>(((ComplexServiceCfg)network.Cfg).ValueStrategy);
            Assert.Equal(new[] { "IVoltage", "IFreq" }, ((ComplexServiceCfg)network.Cfg).SubServiceNameList);
            Assert.False(network.IsEmpty);
        }

        // The voltage view "phase to phase": a complex service named like one of its own sub
        // services takes the name, and the plain service moves to "<name>_AG".
        [Fact]
        public void AComplexServiceNamedLikeItsSubServiceTakesOverTheName()
        {
            var device = AddDevice("Meter2",
                CommandService + "<Config Name='Voltage' Class=''><TypeList><Type ServiceName='IVoltage'/></TypeList></Config></Service>" +
                CommandService + "<Config Name='Frequency' Class=''><TypeList><Type ServiceName='IFreq'/></TypeList></Config></Service>" +
                "<Service Complex='true'><Config Name='VoltageView'><SubServiceList><S>IVoltage</S><S>IFreq</S></SubServiceList><TypeList><Type ServiceName='IVoltage'/></TypeList></Config></Service>");

            // The complex service is found under the shared type name.
            var view = Assert.IsType<ComplexService>(device.FindService("IVoltage"));
            var plain = Assert.IsType<Rennetix.Device.Service>(device.FindService("IVoltage_AG"));
            Assert.Equal("IVoltage_AG", plain.Cfg.FinalServiceName);
            // The complex service's own sub-service list follows the rename to IVoltage_AG.
            Assert.Equal(new[] { "IVoltage_AG", "IFreq" }, ((ComplexServiceCfg)view.Cfg).SubServiceNameList);
        }

        [Fact]
        public void ServiceTypesAreFoundBySimpleNameInTheAssemblyNamed()
        {
            // Lookup is by assembly file name plus the type's simple name.
            Assert.Equal(typeof(IVoltage), AssemblyManager.Instance.GetType("Rennetix.Services.dll", "IVoltage"));
            // The index holds simple names only.
            Assert.Null(AssemblyManager.Instance.GetType("Rennetix.Services.dll", "Rennetix.Services.IVoltage"));
            Assert.Null(AssemblyManager.Instance.GetType("Rennetix.Services.dll", "INoSuchService"));
            // An unknown assembly gives null rather than an exception.
            Assert.Null(AssemblyManager.Instance.GetAssembly("Rennetix.NoSuchPart.dll"));
        }

        [Fact]
        public void AServiceWhoseConfigurationCannotBeBuiltIsLeftOut()
        {
            var factory = ServiceCfgFactory.Instance;
            // A Class that the assembly lacks yields no configuration.
            Assert.Null(factory.CreateServiceCfg(XElement.Parse("<Service Assembly='Rennetix.ProtocolCommand.dll' Class='Rennetix.ProtocolCommand.NoSuchCfg'><Config Name='X'/></Service>")));
            // An assembly that can't be found yields no configuration either.
            Assert.Null(factory.CreateServiceCfg(XElement.Parse("<Service Assembly='Rennetix.NoSuchPart.dll' Class='Rennetix.NoSuchPart.Cfg'><Config Name='X'/></Service>")));

            // The unbuildable service comes first, and loading still goes on to the next one.
            var device = AddDevice("Meter3",
                "<Service Assembly='Rennetix.NoSuchPart.dll' Class='Rennetix.NoSuchPart.Cfg'><Config Name='Lost'/></Service>" +
                CommandService + "<Config Name='Voltage' Class=''><TypeList><Type ServiceName='IVoltage'/></TypeList></Config></Service>");
            // Only the buildable service ends up in the device's Services.
            Assert.Equal(new[] { "IVoltage" }, device.Services.Values.Select(s => s.FinalServiceName));
        }

        // A value class name that its assembly lacks (e.g. misspelt in a definition file): the
        // service is kept but not activated, so a browse skips it instead of throwing.
        [Fact]
        public void AServiceWhoseValueClassItsAssemblyLacksIsNotActivated()
        {
            // The assembly exists but holds no NoSuchValue class.
            var device = AddDevice("Meter4",
                CommandService + "<Config Name='Voltage' Assembly='Rennetix.ProtocolCommand.dll' Class='Rennetix.ProtocolCommand.NoSuchValue'><TypeList><Type ServiceName='IVoltage'/></TypeList></Config></Service>");

            // The browse returns normally, and the service left inactive is absent from its
            // results.
            device.BrowseServices("IVoltage", out var types, out var names, out var services, true);
            Assert.Empty(services);
        }
    }
}
