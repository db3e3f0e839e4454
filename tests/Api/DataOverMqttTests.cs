using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Ixvetia.Framework.MQTT;
using Ixvetia.RemoteReading.ServiceMQTT.Model;
using Stubs;
using Xunit;

namespace Rennetix.Tests.Api
{
    /// <summary>A device's data read through the API over MQTT (broker on 127.0.0.1:1883).</summary>
    [Collection("Api")]
    public class DataOverMqttTests
    {
        private readonly ApiServices _api;

        public DataOverMqttTests(ApiServices api)
        {
            _api = api;
        }

        // Two UPS, each on its own Modbus stand-in, have their battery capacity (IAh, index 0:
        // a load number parameter goes with the read) read on ras/data/read; each request is
        // answered at once with the device's value.
        [Fact]
        public void DataPointsAreReadOverMqtt()
        {
            using (var other = new ModbusSlave().Start())
            {
                _api.Slave.HoldingRegisters[ApiServices.BatteryCapacity] = 655;
                other.HoldingRegisters[ApiServices.BatteryCapacity] = 1234;
                var ids = new[] { _api.AddDevice("ups-mqtt-read"), _api.AddDevice("ups-mqtt-read-other", port: other.Port) };
                var mqtt = new MQTTClient();
                Assert.True(mqtt.Connect("test-reader-" + Guid.NewGuid().ToString("N")));
                try
                {
                    mqtt.Subscribe("ras/data/read/reply/+", QoSLevel.AtMostOnce);
                    var values = ids.Select(id =>
                    {
                        string key = Guid.NewGuid().ToString("N");
                        var reply = mqtt.OnMessage.Where(m => m.Topic == "ras/data/read/reply/" + key).Timeout(TimeSpan.FromSeconds(30)).FirstAsync().ToTask();
                        mqtt.Publish("ras/data/read/" + key, new RequestMessageMQTT { Key = key, Sender = mqtt.ClientId, Payload = new PayloadDataPointsIdentifier(id) { DataPoints = new List<string> { "IAh" }, Index = 0 } });
                        var response = reply.Result.MessageAs<ResponseMessageMQTT>();
                        Assert.True(response.Result.Success, response.ToString());
                        return ((DataPointValue)Assert.Single(((PayloadDataPointsValue)response.Payload).DataPoints)).Value;
                    }).ToList();

                    Assert.Equal(new[] { "65.5", "123.4" }, values);
                }
                finally
                {
                    mqtt.Disconnect();
                }
            }
        }
    }
}
