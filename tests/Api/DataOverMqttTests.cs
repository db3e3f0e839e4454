using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Ixvetia.Framework.MQTT;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.Message;
using Ixvetia.RemoteReading.ServiceMQTT.Model;
using Stubs;
using Xunit;

namespace Rennetix.Tests.Api
{
    /// <summary>Devices added, updated and read through the API over MQTT (broker on 127.0.0.1:1883).</summary>
    [Collection("Api")]
    public class DataOverMqttTests
    {
        private readonly ApiServices _api;

        public DataOverMqttTests(ApiServices api)
        {
            _api = api;
        }

        // Two UPS, each on its own Modbus stand-in, are added on ras/device/add (the requests go
        // with the API's MQTT side's session), one is renamed on ras/device/update, then their
        // battery capacity (IAh, index 0: a load number parameter goes with the read) is read on
        // ras/data/read, and once more without an index; each request is answered at once.
        [Fact]
        public void DevicesAreAddedUpdatedAndReadOverMqtt()
        {
            using (var other = new ModbusSlave().Start())
            {
                _api.Slave.HoldingRegisters[ApiServices.BatteryCapacity] = 655;
                other.HoldingRegisters[ApiServices.BatteryCapacity] = 1234;
                var mqtt = new MQTTClient();
                Assert.True(mqtt.Connect("test-reader-" + Guid.NewGuid().ToString("N")));
                try
                {
                    var devices = new[] { _api.Slave.Port, other.Port }.Select(port => new DeviceDto
                    {
                        Name = "ups-mqtt-" + port,
                        Type = "UPS",
                        ProtocolType = DeviceProtocolType.ModBusTCP,
                        EndPoint = new EndPointIPDto { Address = "127.0.0.1", Port = port },
                        Protocol = new ProtocolModbusDto { SlaveAddress = 1 },
                    }).ToList();
                    var ids = devices.Select(device => (string)Request(mqtt, "ras/device/add", new RequestAddDevice(null, device)).Payload).ToList();
                    devices[1].ID = ids[1];
                    devices[1].Name = "ups-mqtt-renamed";

                    Request(mqtt, "ras/device/update", new RequestUpdateDevice(null, devices[1]));

                    var info = _api.DeviceManagement(api => api.GetDevicesInfo(new RequestGetDevicesInfo(_api.Client) { DevicesID = new List<string> { ids[1] } }));
                    Assert.Equal("ups-mqtt-renamed", Assert.Single(info.Devices).Name);
                    var values = ids.Select(id => ((DataPointValue)Assert.Single(((PayloadDataPointsValue)Request(mqtt, "ras/data/read",
                        new PayloadDataPointsIdentifier(id) { DataPoints = new List<string> { "IAh" }, Index = 0 }).Payload).DataPoints)).Value);
                    Assert.Equal(new[] { "65.5", "123.4" }, values);
                    var unindexed = (PayloadDataPointsValue)Request(mqtt, "ras/data/read", new PayloadDataPointsIdentifier(ids[0]) { DataPoints = new List<string> { "IAh" } }).Payload;
                    Assert.Equal("65.5", ((DataPointValue)Assert.Single(unindexed.DataPoints)).Value);
                }
                finally
                {
                    mqtt.Disconnect();
                }
            }
        }

        /// <summary>Publishes a request on the topic and gives its successful reply.</summary>
        private static ResponseMessageMQTT Request(MQTTClient mqtt, string topic, object payload)
        {
            string key = Guid.NewGuid().ToString("N");
            mqtt.Subscribe(topic + "/reply/+", QoSLevel.AtMostOnce);
            var reply = mqtt.OnMessage.Where(m => m.Topic == topic + "/reply/" + key).Timeout(TimeSpan.FromSeconds(30)).FirstAsync().ToTask();
            mqtt.Publish(topic + "/" + key, new RequestMessageMQTT { Key = key, Sender = mqtt.ClientId, Payload = payload });
            var response = reply.Result.MessageAs<ResponseMessageMQTT>();
            Assert.True(response.Result.Success, response.ToString());
            return response;
        }
    }
}
