using System.Linq;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.Message;
using Xunit;

namespace Rennetix.Tests.Api
{
    /// <summary>Managing the devices of the installation through the API, from another process.</summary>
    [Collection("Api")]
    public class DeviceManagementTests
    {
        private readonly ApiServices _api;

        public DeviceManagementTests(ApiServices api)
        {
            _api = api;
        }

        // A device added through the API runs in the Device Communication service with the given
        // endpoint and is given an identifier.
        [Fact]
        public void ADeviceIsAdded()
        {
            string id = _api.AddDevice("meter-added");

            var result = _api.DeviceManagement(api => api.GetDeviceConfig(new RequestDeviceCfg { Client = _api.Client, DeviceId = id }));
            Assert.True(result.Result.Success, result.ToString());
            var device = Assert.Single(result.Devices);
            Assert.Equal("UPS", device.Type);
            Assert.Equal(DeviceProtocolType.ModBusTCP, device.ProtocolType);
            Assert.Equal(_api.Slave.Port, Assert.IsType<EndPointIPDto>(device.EndPoint).Port);
        }

        // An update changes the device's name in the site and its endpoint in the Device
        // Communication service.
        [Fact]
        public void ADeviceIsUpdated()
        {
            string id = _api.AddDevice("meter-to-update");
            var device = _api.DeviceManagement(api => api.GetDeviceConfig(new RequestDeviceCfg { Client = _api.Client, DeviceId = id })).Devices.Single();
            device.Name = "meter-updated";
            ((EndPointIPDto)device.EndPoint).Port = 1502;

            var result = _api.DeviceManagement(api => api.UpdateDevice(new RequestUpdateDevice(_api.Client) { Device = device }));

            Assert.True(result.Result.Success, result.ToString());
            Assert.Equal(1502, ((EndPointIPDto)_api.DeviceManagement(api => api.GetDeviceConfig(new RequestDeviceCfg { Client = _api.Client, DeviceId = id })).Devices.Single().EndPoint).Port);
            Assert.Contains(_api.DeviceManagement(api => api.BrowseDevice(new RequestBrowseDevice(_api.Client))).Devices, d => d.ID == id && d.Name == "meter-updated");
        }

        // A client browses the devices attached to it, with their names and site.
        [Fact]
        public void TheClientsDevicesAreBrowsed()
        {
            string id = _api.AddDevice("meter-browsed");

            var result = _api.DeviceManagement(api => api.BrowseDevice(new RequestBrowseDevice(_api.Client)));

            Assert.True(result.Result.Success, result.ToString());
            var device = Assert.Single(result.Devices, d => d.ID == id);
            Assert.Equal("meter-browsed", device.Name);
            Assert.Equal("127.0.0.1", device.SiteIPAddress);
        }

        // Another client attaches to a device and sees it among its devices.
        [Fact]
        public void AClientAttachesToADevice()
        {
            string id = _api.AddDevice("meter-shared");
            var other = _api.Connect("other-front-end");

            var attached = _api.DeviceManagement(api => api.AttachToDevice(new RequestAttachToDevice(other, new System.Collections.Generic.List<string> { id })));

            Assert.True(attached.Result.Success, attached.ToString());
            Assert.Contains(_api.DeviceManagement(api => api.BrowseDevice(new RequestBrowseDevice(other))).Devices, d => d.ID == id);
        }

        // A client detached from a device no longer sees it; the other client still does.
        [Fact]
        public void AClientDetachesFromADevice()
        {
            string id = _api.AddDevice("meter-left");
            var other = _api.Connect("leaving-front-end");
            Assert.True(_api.DeviceManagement(api => api.AttachToDevice(new RequestAttachToDevice(other, new System.Collections.Generic.List<string> { id }))).Result.Success);

            var detached = _api.DeviceManagement(api => api.RemoveAttachDevice(new RequestRemoveAttachDevice(other) { DeviceID = id }));

            Assert.True(detached.Result.Success, detached.ToString());
            Assert.DoesNotContain(_api.DeviceManagement(api => api.BrowseDevice(new RequestBrowseDevice(other))).Devices, d => d.ID == id);
            Assert.Contains(_api.DeviceManagement(api => api.BrowseDevice(new RequestBrowseDevice(_api.Client))).Devices, d => d.ID == id);
        }

        // The definitions of a device type: its protocols, each with the device class and the
        // services file the Device Communication service loads for it.
        [Fact]
        public void ADeviceTypesDefinitionsAreRead()
        {
            var result = _api.DeviceManagement(api => api.GetServiceDefinitions(new RequestGetServiceDefinitions { Client = _api.Client, DeviceType = "UPS" }));

            Assert.True(result.Result.Success, result.ToString());
            var protocol = Assert.Single(Assert.Single(result.Devices).DetailsPerProtocol);
            Assert.Equal("UPS_ModBusTCP", protocol.Type);
            Assert.Equal("Rennetix.ProtocolModBus.ModBusTcpDevice", protocol.Class);
            Assert.Equal("UPSJbusServices.xml", protocol.ServicesDescriptionFile);
            Assert.NotNull(protocol.Services);
        }

        // The COM ports of the Device Communication service's machine are listed.
        [Fact]
        public void TheComPortsAreListed()
        {
            var result = _api.DeviceManagement(api => api.GetDCSComPorts(new RequestGetDCSComPorts { Client = _api.Client }));

            Assert.True(result.Result.Success, result.ToString());
            Assert.NotNull(result.ComPortList);
        }

        // The COM ports of a site whose API cannot be reached give the error of the connection.
        [Fact]
        public void TheComPortsOfAnUnreachableSiteGiveTheConnectionError()
        {
            var result = _api.DeviceManagement(api => api.GetDCSComPorts(new RequestGetDCSComPorts { Client = _api.Client, SiteIP = "no-such-site.invalid" }));

            Assert.False(result.Result.Success);
            Assert.Contains("no-such-site.invalid", result.Result.Label);
        }

        // The communication with a device on the slave stand-in is checked.
        [Fact]
        public void TheCommunicationWithADeviceIsChecked()
        {
            string id = _api.AddDevice("meter-checked");

            var result = _api.DeviceManagement(api => api.CheckCommunication(new RequestCheckCommunication(_api.Client, id, DeviceProtocolType.ModBusTCP)));

            Assert.True(result.Result.Success, result.ToString());
            Assert.True(result.CommunicationStatus);
        }

        // A device the installation does not have gets the service's error result.
        [Fact]
        public void AnUnknownDeviceGetsAnError()
        {
            var result = _api.DeviceManagement(api => api.GetDeviceConfig(new RequestDeviceCfg { Client = _api.Client, DeviceId = "no-such-device" }));

            Assert.False(result.Result.Success);
            Assert.Equal(ResultCode.ErrorUnknown, result.Result.Code);
            Assert.Contains("no-such-device", result.Result.Label);
        }
    }
}
