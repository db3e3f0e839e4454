using System;
using System.Linq;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.ServerItExchange;
using Xunit;

namespace Rennetix.Tests.Schedule
{
    /// <summary>Jobs of the Schedule service, from another process through 004's client.</summary>
    public class ScheduleServiceTests : IClassFixture<ScheduleServiceProcess>
    {
        private readonly ScheduleServiceProcess _service;

        public ScheduleServiceTests(ScheduleServiceProcess service)
        {
            _service = service;
        }

        /// <summary>An instantaneous-values action on one variable of a device, its results to the broker.</summary>
        internal static ActionConfigServerItInstantaneousVar Instantaneous(string deviceId, string reference, string service)
        {
            var action = new ActionConfigServerItInstantaneousVar { DeviceId = deviceId, ClientId = "tests", DcsIpAddress = "127.0.0.1", ServerItAddress = "mqtt" };
            var element = action.CreateServerItConfElt();
            element.ServerITReference = reference;
            element.ServiceTypeName = service;
            element.UnitMultiplier = 1;
            action.ConfEltList.Add(element);
            return action;
        }

        [Fact]
        public void ATaskAddedWithACyclicTriggerIsListed()
        {
            using (var client = _service.Client())
            {
                var id = client.Contract.AddTask(new CyclicFreqTrigger(TimeSpan.FromMinutes(15)), Instantaneous("Meter7", "Meter7.U12", "IU12"));

                Assert.NotEqual(0UL, id);
                var task = client.Contract.BrowseTasks().Single(t => t.Id == id);
                Assert.Equal(TimeSpan.FromMinutes(15), Assert.IsType<CyclicFreqTrigger>(task.Condition).Frequency);
                var action = Assert.IsType<ActionConfigServerItInstantaneousVar>(task.Action);
                Assert.Equal("Meter7.U12", action.ConfEltList.Single().ServerITReference);
                Assert.Equal(new[] { id }, client.Contract.BrowseTasksByDevices("Meter7").Select(t => t.Id));
            }
        }
    }
}
