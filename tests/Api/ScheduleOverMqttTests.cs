using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Ixvetia.Framework.MQTT;
using Ixvetia.RemoteReading.MQTT.Message;
using Rennetix.ServerItExchange;
using Rennetix.ScheduleWCFSidesItf;
using Xunit;

namespace Rennetix.Tests.Api
{
    /// <summary>The data logger's requests to the API over MQTT (broker on 127.0.0.1:1883).</summary>
    [Collection("Api")]
    public class ScheduleOverMqttTests
    {
        private readonly ApiServices _api;

        public ScheduleOverMqttTests(ApiServices api)
        {
            _api = api;
        }

        // The data logger (Ixvetia.DataLogger.ServiceMQTT's RasClient) asks on
        // ras/schedule/data/add for a data point to be read every quarter hour; the API answers and
        // the task stands in the Schedule service, publishing to the data logger's client.
        [Fact]
        public void ADataPointScheduleRequestIsAnsweredAndScheduled()
        {
            string id = _api.AddDevice("ups-logged");
            var mqtt = new MQTTClient();
            Assert.True(mqtt.Connect("test-data-logger-" + Guid.NewGuid().ToString("N")));
            try
            {
                mqtt.Subscribe(Topic.AddRetryAndSingleLevel("ras/schedule/data/add"), QoSLevel.AtMostOnce);
                var type = Type.GetType("Ixvetia.DataLogger.ServiceMQTT.RAS.RasClient, Ixvetia.DataLogger.ServiceMQTT", true);
                var rasClient = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { mqtt, 5000 }, null);
                var payload = new PayloadScheduleDataPoint(id) { DataPointId = "logger.battery", DataPointName = "IAh", Interval = 900, Scale = 1 };

                var answered = (Task<bool>)type.GetMethod("AddDataPoint").Invoke(rasClient, new object[] { payload });

                Assert.True(answered.Result);
                var task = Assert.Single(_api.ScheduledTasks(id));
                Assert.Equal(TimeSpan.FromMinutes(15), Assert.IsType<CyclicFreqTrigger>(task.Condition).Frequency);
                var action = (ActionConfigServiceServerItBase)task.Action;
                Assert.Equal("logger.battery", action.ConfEltList.Single().ServerITReference);
                Assert.Equal(mqtt.ClientId, action.ClientId);
                Assert.StartsWith("mqtt://", action.ServerItAddress);
            }
            finally
            {
                mqtt.Disconnect();
            }
        }
    }
}
