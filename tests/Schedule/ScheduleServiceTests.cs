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

        /// <summary>
        /// An instantaneous-values action on one variable of a device; its results go to the InputFacade
        /// on 127.0.0.1, or to the broker for a receiver "mqtt".
        /// </summary>
        internal static ActionConfigServerItInstantaneousVar Instantaneous(string deviceId, string reference, string service, string receiver = "127.0.0.1")
        {
            var action = new ActionConfigServerItInstantaneousVar { DeviceId = deviceId, ClientId = "tests", DcsIpAddress = "127.0.0.1", ServerItAddress = receiver };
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

        // The engine drops a one-shot task once its action has run.
        [Fact]
        public void ATaskToRunOnceRunsAndLeavesTheList()
        {
            using (var client = _service.Client())
            {
                var id = client.Contract.AddTask(new OneShotTrigger(), Instantaneous("Meter8", "Meter8.U12", "IU12"));

                Assert.NotEqual(0UL, id);
                var until = DateTime.Now.AddSeconds(60);
                while (client.Contract.BrowseTasks().Any(t => t.Id == id) && DateTime.Now < until) System.Threading.Thread.Sleep(500);
                Assert.DoesNotContain(client.Contract.BrowseTasks(), t => t.Id == id);
            }
        }

        // The task list is saved to ScheduleEngineCfg.xml when the service stops and read back at start.
        [Fact]
        public void TasksSurviveARestart()
        {
            ulong id;
            using (var client = _service.Client())
            {
                id = client.Contract.AddTask(new CyclicFreqTrigger(TimeSpan.FromHours(1)), Instantaneous("Meter9", "Meter9.I1", "II1"));
            }

            _service.Restart();

            using (var client = _service.Client())
            {
                var task = client.Contract.BrowseTasksByDevices("Meter9").Single();
                Assert.Equal(id, task.Id);
                Assert.Equal(TimeSpan.FromHours(1), Assert.IsType<CyclicFreqTrigger>(task.Condition).Frequency);
                Assert.Equal("Meter9.I1", Assert.IsType<ActionConfigServerItInstantaneousVar>(task.Action).ConfEltList.Single().ServerITReference);
            }
        }
    }
}
