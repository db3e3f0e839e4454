/*
 * Runs each job of the device communication service end to end. xUnit starts one copy of the
 * service exe per test class through the fixture, while each test opens its own TCP client with
 * its own callback queue and closes it in Dispose. Tests that add devices or change values remove
 * or restore them, often in finally blocks, because later tests share the same process, slave
 * registers and device list. Values pushed by subscriptions arrive as strings in the callback
 * queue and are taken one at a time, each with a timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Rennetix.Concentrator.SingDevices;
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Diagnostic;
using Xunit;

namespace Rennetix.Tests.DCS
{
    /// <summary>
    /// Jobs of the Device Communication service, each from this process through
    /// Rennetix.DCSClient's client on the started exe, against the Modbus slave stand-in (a UPS
    /// battery capacity in holding register 40, tenths of Ah).
    /// </summary>
    public class DeviceCommunicationTests : IClassFixture<DeviceCommunicationProcess>, IDisposable
    {
        /// <summary>
        /// Upper bound for each wait on the service or a callback, since the service runs in
        /// another process and polls devices on timers.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);
        private readonly DeviceCommunicationProcess _dcs;
        /// <summary>
        /// One queue per test instance, so callbacks sent to an earlier test's client are not seen
        /// here.
        /// </summary>
        private readonly Callbacks _callbacks = new Callbacks();
        private readonly DCSClient.ConcWCFClientTCP _client;
        private readonly ConcentratorWCFSvc.IConcWCFServiceEx1 _service;

        public DeviceCommunicationTests(DeviceCommunicationProcess dcs)
        {
            _dcs = dcs;
            // As the other programs reach a site: its address in place of 127.0.0.1 in the configured endpoint.
            _client = new DCSClient.ConcWCFClientTCP("127.0.0.1:" + dcs.Port);
            // Registers the callbacks with the connection; subscriptions made through _service are
            // delivered to _callbacks.
            _service = _client.InitService(_callbacks);
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        /// <summary>
        /// Builds a configuration from the service's template for the type, then points its TCP
        /// driver at the local slave port with slave address 1; the casts assume the template uses
        /// the Ethernet driver and Modbus protocol configurations.
        /// </summary>
        private DeviceConfig NewUps(string name, int port, string type = "UPS_ModBusTCP")
        {
            DeviceConfig cfg = _service.GetNewDeviceCfg(name, type);
            ((DriverEtherCfg)cfg.DriverConfig).IpAddress = "127.0.0.1";
            ((DriverEtherCfg)cfg.DriverConfig).Port = port;
            ((ProtocolModBusCfg)cfg.ProtoConfig).SlaveAddr = 1;
            return cfg;
        }

        [Fact]
        public void DeviceTypesDevicesAndTheirServicesAreListed()
        {
            Assert.Contains("UPS_ModBusTCP", _service.BrowseDevicesTypesNames());
            Assert.Contains("GenericModbus_ModBusTCP", _service.BrowseDevicesTypesNames());
            Assert.Contains("Ups1", _service.BrowseDevices());
            Assert.Contains("Generic1", _service.BrowseDevices());
            Assert.Contains("IAh", _service.BrowseServicesNames("Ups1", null));
            Assert.Contains(_service.BrowseServices("Ups1"), s => s.Type == "IAh");
            Assert.Equal(new[] { "Ups1" }, _service.BrowseDevicesByServiceName("IAh"));
            Assert.Empty(_service.BrowseCommandableServices("Ups1", new List<string> { "IDiagPolling" }));
        }

        [Fact]
        public void ADeviceIsAddedConfiguredUpdatedAndRemovedAndTheListIsKept()
        {
            DeviceConfig cfg = NewUps("Ups2", _dcs.Slave.Port);
            Assert.True(_service.AddDevice(cfg));
            Assert.Contains("Ups2", _service.BrowseDevices());
            // Adding also saves the device to Network.xml in the copied folder; the wait allows
            // that write to land after the call returns.
            Assert.True(DeviceCommunicationProcess.WaitFor(() => _dcs.NetworkFile.Contains("<Name>Ups2</Name>"), Wait));

            ((ProtocolModBusCfg)cfg.ProtoConfig).SlaveAddr = 7;
            Assert.True(_service.UpdateDeviceConfiguration("Ups2", cfg));
            // Read back from the service, so the update is checked on its side rather than on the
            // local object.
            Assert.Equal(7, ((ProtocolModBusCfg)_service.GetDeviceCfg("Ups2").ProtoConfig).SlaveAddr);

            Assert.True(_service.RemoveDevice("Ups2"));
            Assert.DoesNotContain("Ups2", _service.BrowseDevices());
            Assert.Null(_service.GetDeviceCfg("Ups2"));
            // Removal must also drop the device from the saved network file, not only from the
            // running list.
            Assert.True(DeviceCommunicationProcess.WaitFor(() => !_dcs.NetworkFile.Contains("<Name>Ups2</Name>"), Wait));
        }

        // On the device list of this process: a device kept in the network file whose device
        // could not be built at start (its class cannot be created) is refused when added again,
        // instead of the add and the update calling each other until the stack overflows.
        [Fact]
        public void ADeviceNotBuiltAtStartIsRefusedWhenAddedAgain()
        {
            // Runs in this test process, not through the service: the configuration is built
            // locally and Add returns null because the device class cannot be created.
            DeviceConfig cfg = Plugins.PluginDevices.ModbusTcp("Unbuilt1", _dcs.Slave.Port);
            Assert.Null(Plugins.PluginDevices.Add<ProtocolModBus.ModBusDevice>(cfg, ""));
            Assert.False(SingDevices.Instance.AddDevice(cfg));
            Assert.Null(SingDevices.Instance.GetDeviceByName("Unbuilt1"));
        }

        [Fact]
        public void AServiceValueIsReadFromTheDeviceAndFromTheCache()
        {
            // Set again because other tests change register 40 on the shared slave.
            _dcs.Slave.HoldingRegisters[40] = 655;
            ICmdResult forced = _service.ReadServiceForced("Ups1", "IAh", null);
            Assert.True(forced.Success, forced.ErrorInfo);
            // 655 tenths of Ah gives 65.5 Ah, compared to 3 decimal places.
            Assert.Equal(65.5, Assert.IsType<CAh>(forced.Value).Ah, 3);

            // ReadService, unlike ReadServiceForced, is expected to answer from the cache filled
            // by the forced read just above.
            ICmdResult cached = _service.ReadService("Ups1", "IAh", null);
            Assert.True(cached.Success, cached.ErrorInfo);
            Assert.Equal(65.5, Assert.IsType<CAh>(cached.Value).Ah, 3);

            // Ups1 does not have the meter's network section service, so the forced read reports
            // failure rather than throwing.
            ICmdResult unknown = _service.ReadServiceForced("Ups1", "ICfgSectionContentNetwork", null);
            Assert.False(unknown.Success);
        }

        [Fact]
        public void AWrittenValueReachesTheDevice()
        {
            // A meter's network section (registers 1000-1009 in its services file) is converted
            // into its registers; the VT primary takes two words, high word first.
            Assert.True(_service.AddDevice(NewUps("Meter1", _dcs.Slave.Port, "DirisA40_ModBusTCP")));
            // The meter is removed in finally so a failed assertion does not leave it in the
            // shared device list.
            try
            {
                Assert.Equal(new[] { "ICfgSectionContentNetwork" }, _service.BrowseWritableServices("Meter1", new List<string> { "IVoltage", "ICfgSectionContentNetwork" }));
                // The commandable service is given under the name it is written by.
                Assert.Contains("ICfgSectionContentNetwork", _service.BrowseCommandableServices("Meter1", null));
                var network = new CSectionContentNetworkA40v3
                {
                    DeviceNetwork = NetworkType.FourNBL, CTSecondary = CTSecondary.FiveA, CTPrimary = 400,
                    NeutralCTPresent = VTPresent.Yes, NeutralCTSecondary = CTSecondary.OneA, NeutralCTPrimary = 100,
                    VoltageTransformerPresent = VTPresent.Yes, VoltageTransformerSecondary = VTSecondary.V100, VoltageTransformerPrimary = 70000,
                };
                ICmdResult written = _service.WriteServiceForcedValue("Meter1", "ICfgSectionContentNetwork", network, null);
                Assert.True(written.Success, written.ErrorInfo);
                // The ten words land in registers 1000 to 1009; 70000 does not fit one 16-bit word
                // and appears as 1 then 4464, since 1 × 65536 + 4464 = 70000.
                Assert.Equal(new ushort[] { 5, 5, 400, 1, 1, 100, 1, 100, 1, 4464 }, _dcs.Slave.HoldingRegisters.Skip(1000).Take(10));
            }
            finally
            {
                _service.RemoveDevice("Meter1");
            }

            // IDiagPolling is not writable on Ups1, so the write is refused with an access error
            // code.
            ICmdResult refused = _service.WriteServiceForcedValue("Ups1", "IDiagPolling", new CAh(1), null);
            Assert.Equal(CmdResult.ERROR_ACCESS, refused.ErrorCode);
        }

        [Fact]
        public void ASubscriberIsCalledBackOnChangeAndAtItsFrequency()
        {
            // 300 tenths reads as 30; the forced read fills the cache with it, and the loop
            // empties any callbacks queued before this test.
            _dcs.Slave.HoldingRegisters[40] = 300;
            Assert.True(_service.ReadServiceForced("Ups1", "IAh", null).Success);
            while (_callbacks.Next(TimeSpan.Zero) != null) { }

            // On change: the cached value at once, then the value read after the device changed.
            Assert.True(_service.RegisterForServiceSync("Ups1", "IAh"));
            Assert.Equal("Ups1.IAh=30", _callbacks.Next(Wait));
            _dcs.Slave.HoldingRegisters[40] = 310;
            // Other values may arrive before the new one, so each pass takes the next callback
            // until 31, from 310 tenths, is seen.
            Assert.True(DeviceCommunicationProcess.WaitFor(() => _callbacks.Next(Wait) == "Ups1.IAh=31", Wait));
            Assert.True(_service.UnRegisterForServiceSync("Ups1", "IAh"));

            // At a frequency: the value again and again until unregistered.
            Assert.True(_service.RegisterForServiceFreq("Ups1", "IAh", TimeSpan.FromMilliseconds(500)));
            // Two values about 500 ms apart, both 31 since the register has not changed.
            Assert.Equal("Ups1.IAh=31", _callbacks.Next(Wait));
            Assert.Equal("Ups1.IAh=31", _callbacks.Next(Wait));
            Assert.True(_service.UnRegisterForServiceFreq("Ups1", "IAh"));
            // Drains callbacks already sent, then requires three quiet seconds to show the
            // frequency subscription stopped.
            while (_callbacks.Next(TimeSpan.FromSeconds(2)) != null) { }
            Assert.Null(_callbacks.Next(TimeSpan.FromSeconds(3)));
        }

        [Fact]
        public void CommunicationWithADeviceIsCheckedUpAndDown()
        {
            // A slave in its own process on a fresh port, so killing it drops Ups3's connection
            // while the fixture's slave for Ups1 keeps running.
            int port = DeviceCommunicationProcess.FreePort();
            var slave = DeviceCommunicationProcess.StartSlave(port, "hr:40=100");
            try
            {
                Assert.True(_service.AddDevice(NewUps("Ups3", port)));
                // Polled every second from now on.
                Assert.True(_service.SetDeviceParameters(new DeviceParameters { DeviceId = "Ups3", PollingTimeout = 1 }));
                // Polling starts after the device is added, so communication is only seen as up
                // after some delay.
                Assert.True(DeviceCommunicationProcess.WaitFor(() => _service.CheckCommunication("Ups3"), Wait));
                Assert.True(((DiagPolling)_service.ReadDiagnostic(typeof(IDiagPolling), "Ups3").Diagnostic).Polled);

                slave.Kill();
                slave.WaitForExit();
                // After the kill the next polls fail; the wait allows for the poll interval.
                Assert.True(DeviceCommunicationProcess.WaitFor(() => !_service.CheckCommunication("Ups3"), Wait));
                // The diagnostic read polls the device, which no longer answers.
                Assert.False(((DiagPolling)_service.ReadDiagnostic(typeof(IDiagPolling), "Ups3").Diagnostic).Polled);
            }
            finally
            {
                // Removes the slave and the device even when an assertion failed, since the
                // process and the service are shared.
                if (!slave.HasExited) slave.Kill();
                _service.RemoveDevice("Ups3");
            }
        }

        [Fact]
        public void DiagnosticsAreRegisteredReadAndUnregistered()
        {
            Assert.True(_service.RegisterForDiagnostic(typeof(IDiagPolling)));

            // Ups1 reports a successful poll here because the fixture's slave answers it.
            IDiagnosticResult polling = _service.ReadDiagnostic(typeof(IDiagPolling), "Ups1");
            Assert.True(polling.Success);
            Assert.Equal(typeof(IDiagPolling), polling.DiagnosticType);
            Assert.True(Assert.IsType<DiagPolling>(polling.Diagnostic).Polled);

            // With a null device, the base diagnostic type reads successfully while the driver
            // diagnostic type does not.
            Assert.True(_service.ReadDiagnostic(typeof(IDiagnostic), null).Success);
            Assert.False(_service.ReadDiagnostic(typeof(IDiagnosticDriver), null).Success);
            Assert.True(_service.UnRegisterForDiagnostic(typeof(IDiagPolling)));
        }

        [Fact]
        public void AServiceRefreshRateIsChanged()
        {
            // Registered on change, the service is read from the device at its refresh rate (5 s
            // from its definition): three reads at 1 s take well under 10 s.
            Assert.Equal(TimeSpan.FromSeconds(1), _service.UpdateServiceRefreshRate("Ups1", "IAh", TimeSpan.FromSeconds(1)));
            try
            {
                Assert.True(_service.RegisterForServiceSync("Ups1", "IAh"));
                // The first two callbacks, the cached value and the first read, are skipped so the
                // timing starts between reads.
                Assert.NotNull(_callbacks.Next(Wait));
                Assert.NotNull(_callbacks.Next(Wait));
                var watch = System.Diagnostics.Stopwatch.StartNew();
                for (int i = 0; i < 3; i++) Assert.NotNull(_callbacks.Next(Wait));
                // 8 s is the bound: at 1 s three callbacks need about 3 s, while at the 5 s rate
                // they would need at least 10 s.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(8), watch.Elapsed.ToString());
            }
            finally
            {
                _service.UnRegisterForServiceSync("Ups1", "IAh");
                // Restores the 5 s rate from the definition for the tests that follow on the same
                // process.
                _service.UpdateServiceRefreshRate("Ups1", "IAh", TimeSpan.FromSeconds(5));
            }
        }

        [Fact]
        public void AUserDefinedServiceIsAddedReadAndRemoved()
        {
            // A float in holding registers 10-11, low word first (no encoding): 230 W.
            _dcs.Slave.HoldingRegisters[10] = 0;
            // Register 11 holds the high word 0x4366 and register 10 the low word 0, giving the
            // IEEE 754 single 0x43660000, which is 230.0.
            _dcs.Slave.HoldingRegisters[11] = 0x4366;
            Assert.True(_service.AddDevice(NewUps("Ups4", _dcs.Slave.Port)));
            try
            {
                var power = new ServiceConfigurationModbusDto { DeviceName = "Ups4", ServiceName = "IPower", FrameName = "User", StartAddress = 10, Length = 2, DataType = DataType.FLOAT, Unit = "W" };
                Assert.True(_service.AddService(power));
                // Added services are named by their type plus an index suffix, here IPower_Index1.
                Assert.Contains("IPower_Index1", _service.BrowseServicesNames("Ups4", null));

                ICmdResult read = _service.ReadServiceForced("Ups4", "IPower_Index1", null);
                Assert.True(read.Success, read.ErrorInfo);
                Assert.Equal("230", read.Value.Value);
                Assert.Equal("W", read.Value.DefaultUnit);

                // Removed by type name and index 0, while it is listed as IPower_Index1.
                Assert.True(_service.RemoveService("Ups4", "IPower", 0));
                Assert.DoesNotContain("IPower_Index1", _service.BrowseServicesNames("Ups4", null));
            }
            finally
            {
                _service.RemoveDevice("Ups4");
            }
        }

        [Fact]
        public void DefinitionsAndConfigurationDescriptionsAreHandedOut()
        {
            Assert.Contains("UPS", _service.GetDeviceTypeNames());
            // Each call narrows to a single device type and a single definition; Single throws if
            // more come back.
            Assert.Equal("UPS_ModBusTCP", _service.GetDeviceDefinitions("UPS", null).DeviceTypes.Single().DeviceDefinitions.Single().DevType);
            var services = _service.GetServiceDefinitions("GenericModbus", null).DeviceTypes.Single().DeviceDefinitions.Single().Services;
            // Without a protocol filter, the generic type's one definition has IVoltage as its
            // only service.
            Assert.Equal("IVoltage", services.Single().Type);
            // Each type's services file lists its services, described in the common catalogue.
            Func<string, IEnumerable<string>> servicesOf = type => _service.GetServiceDefinitions(type, "ModBusTCP").DeviceTypes.Single().DeviceDefinitions.Single().Services.Select(s => s.Type);
            Assert.Contains("IAh", servicesOf("UPS"));
            Assert.Contains("ICfgSectionContentNetwork", servicesOf("DirisA40"));
            Assert.Contains(_service.GetCommonServicesDefinitions().Services, s => s.Type == "IVoltage");
            // A meter's configuration is its network section, read and written under that service's name.
            Assert.NotNull(_service.GetDeviceCfgDescription("UPS"));
            // The meter type's configuration description includes the network section, and an
            // unknown type gives null.
            Assert.Contains(_service.GetDeviceCfgDescription("DirisA40").DeviceCfgSections.CfgSections, section => section.Type == "ICfgSectionContentNetwork");
            Assert.Null(_service.GetDeviceCfgDescription("NoSuchType"));
        }

        [Fact]
        public void ComPortsAreListedAndTheExtendedListFailsWithoutSetupApi()
        {
            Assert.NotNull(_service.GetComPortList());
            // The USB lookup calls Windows' SetupAPI, which Linux does not have.
            Assert.ThrowsAny<FaultException>(() => _service.GetComPortListExtended());
            // The service still answers after the fault.
            Assert.Contains("Ups1", _service.BrowseDevices());
        }
    }
}
