using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.RemoteReading.Message;
using Rennetix.Services;
using Xunit;

namespace Rennetix.Tests.Api
{
    /// <summary>Browsing, reading and writing a device's services through the API, from another process.</summary>
    [Collection("Api")]
    public class DeviceServiceTests
    {
        private readonly ApiServices _api;

        public DeviceServiceTests(ApiServices api)
        {
            _api = api;
        }

        // The services a device offers, each with the names of its items.
        [Fact]
        public void ADevicesServicesAreBrowsed()
        {
            string id = _api.AddDevice("ups-browsed");

            // The request lists no service names; the test only expects the reply's ServicesName
            // keys to include IAh, the item the next test reads.
            var result = _api.DeviceService(api => api.BrowseService(new RequestBrowseService { Client = _api.Client, DeviceID = id, ServicesName = new List<string>() }));

            Assert.True(result.Result.Success, result.ToString());
            Assert.Contains("IAh", result.ServicesName.Keys);
        }

        // A value is read from the device: the battery capacity register in tenths of Ah.
        [Fact]
        public void AValueIsRead()
        {
            string id = _api.AddDevice("ups-read");
            // The register holds tenths of Ah, so 655 is read back as 655 / 10 = 65.5 Ah.
            _api.Slave.HoldingRegisters[ApiServices.BatteryCapacity] = 655;

            var result = _api.DeviceService(api => api.ReadServices(new RequestReadServices { Client = _api.Client, DeviceID = id, ServicesName = new List<string> { "IAh" }, Force = true }));

            Assert.True(result.Result.Success, result.ToString());
            var value = Assert.Single(result.ServicesValue);
            Assert.Equal(0, value.ErrorCode);
            Assert.Equal(65.5, Assert.IsType<CAh>(value.Value).Ah);
        }

        // A meter's network section written through the API reaches its registers, converted
        // (registers 1000-1009; the VT primary in two words, high word first).
        [Fact]
        public void AValueIsWritten()
        {
            string id = _api.AddDevice("meter-written", "DirisA40");
            var request = new RequestWriteService { Client = _api.Client, DeviceID = id };
            request.ServicesValue.Add(new CSectionContentNetworkA40v3
            {
                ServiceName = "ICfgSectionContentNetwork",
                DeviceNetwork = NetworkType.ThreeNBL, CTSecondary = CTSecondary.OneA, CTPrimary = 150,
                NeutralCTPresent = VTPresent.No, NeutralCTSecondary = CTSecondary.FiveA, NeutralCTPrimary = 0,
                VoltageTransformerPresent = VTPresent.Yes, VoltageTransformerSecondary = VTSecondary.V110, VoltageTransformerPrimary = 20000,
            });

            var result = _api.DeviceService(api => api.WriteService(request));

            Assert.True(result.Result.Success, result.ToString());
            // Traced in declaration order: network 3, CT secondary 1, CT primary 150, neutral CT
            // absent 0, neutral secondary 5, neutral primary 0, VT present 1, VT secondary 110,
            // then 20000 as high word 0 and low word 20000, since it fits in 16 bits.
            Assert.Equal(new ushort[] { 3, 1, 150, 0, 5, 0, 1, 110, 0, 20000 }, _api.Slave.HoldingRegisters.Skip(1000).Take(10));
        }

        // A service of a device not in the installation is not read; the error comes with its value.
        [Fact]
        public void AServiceOfAnUnknownDeviceGivesItsError()
        {
            var result = _api.DeviceService(api => api.ReadServices(new RequestReadServices { Client = _api.Client, DeviceID = "no-such-ups", ServicesName = new List<string> { "IAh" } }));

            // The request as a whole succeeds; the failure is carried on the single value, whose
            // ErrorCode is nonzero and whose ErrorInfo names the device.
            Assert.True(result.Result.Success, result.ToString());
            var value = Assert.Single(result.ServicesValue);
            Assert.NotEqual(0, value.ErrorCode);
            Assert.Contains("no-such-ups", value.ErrorInfo);
        }

        // A service's refresh rate is changed.
        [Fact]
        public void ARefreshRateIsChanged()
        {
            string id = _api.AddDevice("ups-refreshed");

            var result = _api.DeviceService(api => api.UpdateServiceRefreshRate(new RequestUpdateServiceRefreshRate
            {
                Client = _api.Client,
                DeviceID = id,
                ServicesNameRefreshRate = new Dictionary<string, TimeSpan> { { "IAh", TimeSpan.FromSeconds(7) } },
            }));

            Assert.True(result.Result.Success, result.ToString());
            // The reply echoes the rate per service name, so the 7 seconds asked for IAh are read
            // back from it.
            Assert.Equal(TimeSpan.FromSeconds(7), result.ServicesNameRefreshRate["IAh"]);
        }

        // A user-defined Modbus service is added to a device and removed.
        [Fact]
        public void AServiceIsAddedAndRemoved()
        {
            string id = _api.AddDevice("ups-extended");
            // A user frame of length 2 from start address 10, read with Modbus function code 3
            // (read holding registers) and typed as a float in watts.
            var service = new Rennetix.Protocol.ServiceConfigurationModbusDto { ServiceName = "IPower", FrameName = "User", StartAddress = 10, Length = 2, FunctionCode = 3, DataType = DataType.FLOAT, Unit = "W" };

            var added = _api.DeviceService(api => api.AddService(new RequestAddService { Client = _api.Client, DeviceID = id, Service = service }));
            Assert.True(added.Result.Success, added.ToString());
            // Names are matched by prefix, since the browsed name only has to start with IPower;
            // the same match after removal shows it is gone.
            Assert.Contains(_api.DeviceService(api => api.BrowseServicesNames(new RequestBrowseServicesNames { Client = _api.Client, DeviceID = id })).ServicesName, name => name.StartsWith("IPower"));

            var removed = _api.DeviceService(api => api.RemoveService(new RequestRemoveService { Client = _api.Client, DeviceID = id, ServiceName = "IPower" }));
            Assert.True(removed.Result.Success, removed.ToString());
            Assert.DoesNotContain(_api.DeviceService(api => api.BrowseServicesNames(new RequestBrowseServicesNames { Client = _api.Client, DeviceID = id })).ServicesName, name => name.StartsWith("IPower"));
        }
    }
}
