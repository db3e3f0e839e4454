using System;
using System.Linq;
using Ixvetia.Framework.MQTT;
using Ixvetia.Scheduler.MQTT.Message;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Tests.DCS;
using Xunit;

namespace Rennetix.Tests.Schedule
{
    /// <summary>
    /// A task of the started Schedule service reads a device through the started Device
    /// Communication service (the UPS on the Modbus slave stand-in) and publishes what it read on
    /// the broker, where this process receives and acknowledges it.
    /// </summary>
    public class ScheduledReadTests : IClassFixture<DeviceCommunicationProcess>, IDisposable
    {
        private readonly DeviceCommunicationProcess _dcs;
        private readonly ScheduleServiceProcess _service;

        public ScheduledReadTests(DeviceCommunicationProcess dcs)
        {
            _dcs = dcs;
            _service = new ScheduleServiceProcess(dcs.Port);
        }

        public void Dispose()
        {
            _service.Dispose();
        }

        [Fact]
        public void AnInstantaneousValuesTaskPublishesTheDeviceValue()
        {
            _dcs.Slave.HoldingRegisters[40] = 655;
            var receiver = new MQTTClient();
            Assert.True(receiver.Connect("test-schedule-receiver-" + Guid.NewGuid()));
            try
            {
                var published = ScheduleServiceTests.AnswerPublications(receiver);

                using (var client = _service.Client())
                {
                    Assert.NotEqual(0UL, client.Contract.AddTask(new ManualTrigger(DateTime.Now), ScheduleServiceTests.Instantaneous("Ups1", "Ups1.Ah", "IAh", "mqtt")));
                }

                Assert.True(published.Task.Wait(TimeSpan.FromSeconds(60)), "nothing was published");
                var point = Assert.IsType<DataPointValuePayload>(published.Task.Result.Payload).DataPoints.Single();
                Assert.Equal("Ups1.Ah", point.DataPointId);
                Assert.Equal("Ups1", point.DeviceId);
                Assert.Equal("65.5", point.Value);
                Assert.Equal(0xC0, point.Quality);
            }
            finally
            {
                receiver.Disconnect();
            }
        }
    }
}
