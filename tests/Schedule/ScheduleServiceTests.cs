using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Ixvetia.Framework.MQTT;
using Ixvetia.Scheduler.MQTT.Message;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.ServerItExchange;
using Rennetix.ServerItExchange.Scheduler.Service;
using Rennetix.Services;
using Xunit;

namespace Rennetix.Tests.Schedule
{
    /// <summary>Jobs of the Schedule service, from another process through Rennetix.ScheduleClient's client.</summary>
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

        /// <summary>
        /// Acknowledges every data publication of the client "tests" on the broker, as a receiver
        /// does; the task completes with the first one.
        /// </summary>
        internal static TaskCompletionSource<ResponseMessageMQTT> AnswerPublications(MQTTClient receiver)
        {
            var published = new TaskCompletionSource<ResponseMessageMQTT>();
            receiver.OnMessage.Where(m => m.Topic.StartsWith("ras/schedule/data/publish/tests/") && !m.Topic.Contains("/reply")).Subscribe(m =>
            {
                published.TrySetResult(m.MessageAs<ResponseMessageMQTT>());
                receiver.Publish(Topic.InsertReply(m.Topic), new ResponseMessageMQTT(receiver.ClientId));
            });
            receiver.Subscribe("ras/schedule/data/publish/tests/+", QoSLevel.AtLeastOnce);
            return published;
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
                while (client.Contract.BrowseTasks().Any(t => t.Id == id) && DateTime.Now < until) Thread.Sleep(500);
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

        // The task is given a trigger at a date a few seconds ahead: it is listed with it and runs then
        // (a cyclic task's first run comes 10 s or more after it is added).
        [Fact]
        public void ATaskGivenANewTriggerIsListedWithItAndRunsOnIt()
        {
            using (var client = _service.Client())
            {
                var id = client.Contract.AddTask(new CyclicFreqTrigger(TimeSpan.FromHours(1)), Instantaneous("Meter10", "Meter10.U12", "IU12"));
                var start = DateTime.Now.AddSeconds(3);

                Assert.True(client.Contract.UpdateTask(id, new ManualTrigger(start)));

                Func<ManualTrigger> listed = () => Assert.IsType<ManualTrigger>(client.Contract.BrowseTasks().Single(t => t.Id == id).Condition);
                Assert.Equal(start, listed().StartDate);
                var until = DateTime.Now.AddSeconds(30);
                while (listed().LastOccurency == DateTime.MinValue && DateTime.Now < until) Thread.Sleep(500);
                Assert.InRange(listed().LastOccurency, start, start.AddSeconds(5));
            }
        }

        // A trigger two months ahead, past the longest wait a timer takes at once (about 49.7 days).
        [Fact]
        public void ATaskCanBeGivenATriggerMonthsAhead()
        {
            using (var client = _service.Client())
            {
                var id = client.Contract.AddTask(new CyclicFreqTrigger(TimeSpan.FromHours(1)), Instantaneous("Meter19", "Meter19.U12", "IU12"));
                var start = DateTime.Now.AddDays(60);

                Assert.True(client.Contract.UpdateTask(id, new ManualTrigger(start)));

                Assert.Equal(start, Assert.IsType<ManualTrigger>(client.Contract.BrowseTasks().Single(t => t.Id == id).Condition).StartDate);
            }
        }

        // Tasks read from the list, changed and sent back: the trigger and the elements' unit multiplier.
        [Fact]
        public void TasksSentBackChangedAreUpdated()
        {
            using (var client = _service.Client())
            {
                client.Contract.AddTask(new CyclicFreqTrigger(TimeSpan.FromHours(1)), Instantaneous("Meter11", "Meter11.P", "IP"));
                var task = client.Contract.BrowseTasksByDevices("Meter11").Single();
                task.Condition = new CyclicFreqTrigger(TimeSpan.FromMinutes(30));
                ((ActionConfigServiceServerItBase)task.Action).ConfEltList.Single().UnitMultiplier = 1000;

                Assert.True(client.Contract.UpdateTasks(new List<TaskBase> { task }));

                var updated = client.Contract.BrowseTasksByDevices("Meter11").Single();
                Assert.Equal(TimeSpan.FromMinutes(30), Assert.IsType<CyclicFreqTrigger>(updated.Condition).Frequency);
                Assert.Equal(1000, ((ActionConfigServiceServerItBase)updated.Action).ConfEltList.Single().UnitMultiplier);
            }
        }

        // A soft threshold alarm keeps its state when the value read is not a number.
        [Fact]
        public void AThresholdAlarmIsKeptOnAValueThatIsNotANumber()
        {
            var action = new ActionConfigServerItSoftThresholdAlarmsVar();
            var alarm = (IServerItConfEltSoftThresholdAlarms)action.CreateServerItConfElt();
            alarm.ThresholdValue = 100;
            alarm.ActivationMode = ThresholdComparatorMode.UPPER;
            alarm.IsAlarmActive = true;
            var detection = new ServerItThresholdAlarmsChangeDetectionStrategy();
            detection.SetConfig(action);

            Assert.False(detection.HasChanged(alarm, new CValueAG("IU12", "----")));
            Assert.True(alarm.IsAlarmActive);
        }

        // A threshold alarm with a negative threshold and a hysteresis is raised once by a steady
        // value just past the threshold, and is not released on the next sample.
        [Fact]
        public void ANegativeThresholdAlarmWithHysteresisStaysRaisedOnASteadyValue()
        {
            var action = new ActionConfigServerItSoftThresholdAlarmsVar();
            var alarm = (IServerItConfEltSoftThresholdAlarms)action.CreateServerItConfElt();
            alarm.ThresholdValue = -100;
            alarm.Hysteresis = 5;
            alarm.ActivationMode = ThresholdComparatorMode.UPPER;
            var detection = new ServerItThresholdAlarmsChangeDetectionStrategy();
            detection.SetConfig(action);

            Assert.True(detection.HasChanged(alarm, new CValueAG("IU12", "-97")));
            Assert.False(detection.HasChanged(alarm, new CValueAG("IU12", "-97")));
            Assert.True(alarm.IsAlarmActive);
        }

        // A differential alarm raised at the period end if the threshold is not exceeded stays off
        // when a value back within the threshold follows an exceed in the same period.
        [Fact]
        public void ADifferentialAlarmIsNotRaisedAfterAnExceedEarlierInThePeriod()
        {
            var action = new ActionConfigServerItSoftDifferentialAlarmsVar();
            var alarm = (IServerItConfEltSoftDifferentialAlarms)action.CreateServerItConfElt();
            alarm.ThresholdValue = 40;
            alarm.ActivationMode = ActivationMode.ActivateAtPeriodEndIfNoThresholdExceed;
            alarm.ThresholdExceedType = ThresholdExceedType.PositiveExceed;
            alarm.InitialValue = 1200;
            var detection = new ServerItDifferentialAlarmsChangeDetectionStrategy();
            detection.SetConfig(action);

            Assert.False(detection.HasChanged(alarm, new CValueAG("IU12", "1250")));
            Assert.False(detection.HasChanged(alarm, new CValueAG("IU12", "1210")));
            Assert.False(alarm.IsAlarmActive);
        }

        // A system error alarm's flags come in two words, ISystemAlarmSpeData5 and
        // ISystemAlarmSpeData6, each its own property: the published error list holds the bits of
        // their sum, as the alarm log does (4 and 1 give the errors 0 and 2).
        [Fact]
        public void ASystemErrorAlarmPublishesTheErrorFlagsOfBothWords()
        {
            var mapper = Activator.CreateInstance(typeof(ActionConfigServerItSoftDifferentialAlarmsVar).Assembly.GetType("Rennetix.ServerItExchange.ServiceAlarmStatus.SpecificDataLogBaseMapper", true), true);
            var alarm = new EventPointValue(true) { Cause = "system", SubCause = "IISomSystemError" };
            var properties = new CValueList { ValueList = new List<IValue> { new CValueAG("AlarmDuration", "0"), new CValueAG("ISystemAlarmSpeData5", "4"), new CValueAG("ISystemAlarmSpeData6", "1") } };

            var details = (List<EventPointDetail>)mapper.GetType().GetMethod("CreateAlarmDetails", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mapper, new object[] { alarm, properties });

            Assert.Equal("0,2", details.Single(d => d.Name == "isomSystemErrorFlags").Value);
        }

        // A second Schedule service started beside the running one finds its endpoints' ports
        // taken: its start fails and the process ends, rather than running with no endpoint.
        [Fact]
        public void AServiceWhoseEndpointPortsAreTakenEndsWithAFailedStart()
        {
            using (var second = DCS.DeviceCommunicationProcess.StartProgram(_service.Folder, "Rennetix.ScheduleHostAsExe.exe"))
            {
                bool ended = second.WaitForExit(30000);
                if (!ended) second.Kill();

                Assert.True(ended, "the second Schedule service kept running");
                Assert.NotEqual(0, second.ExitCode);
            }
        }

        [Fact]
        public void ARemovedTaskLeavesTheList()
        {
            using (var client = _service.Client())
            {
                var id = client.Contract.AddTask(new CyclicFreqTrigger(TimeSpan.FromHours(1)), Instantaneous("Meter12", "Meter12.U12", "IU12"));

                Assert.True(client.Contract.RemoveTask(id));

                Assert.DoesNotContain(client.Contract.BrowseTasks(), t => t.Id == id);
            }
        }

        // A device's tasks are removed for one client; another client's task on it and the tasks of
        // another device stay.
        [Fact]
        public void TheTasksOfADeviceAreRemovedForAClient()
        {
            using (var client = _service.Client())
            {
                client.Contract.AddTask(new CyclicFreqTrigger(TimeSpan.FromHours(1)), Instantaneous("Meter13", "Meter13.U12", "IU12"));
                client.Contract.AddTask(new CyclicFreqTrigger(TimeSpan.FromHours(2)), Instantaneous("Meter13", "Meter13.I1", "II1"));
                var other = Instantaneous("Meter13", "Meter13.P", "IP");
                other.ClientId = "other";
                client.Contract.AddTask(new CyclicFreqTrigger(TimeSpan.FromHours(1)), other);
                client.Contract.AddTask(new CyclicFreqTrigger(TimeSpan.FromHours(1)), Instantaneous("Meter14", "Meter14.U12", "IU12"));

                Assert.True(client.Contract.RemoveTasksByDevices("Meter13", "tests"));

                Assert.Equal("other", client.Contract.BrowseTasksByDevices("Meter13").Single().Action.ClientId);
                Assert.Single(client.Contract.BrowseTasksByDevices("Meter14"));
            }
        }

        // The elements reading one service of a device leave its task, the service named as clients
        // know it (IVoltage, which the element keeps as the type's full name); the other device's
        // task stays, and the task goes with its last element.
        [Fact]
        public void TheElementsOfADeviceServiceAreRemoved()
        {
            using (var client = _service.Client())
            {
                var id = client.Contract.AddTask(new CyclicFreqTrigger(TimeSpan.FromHours(1)), Instantaneous("Meter15", "Meter15.U12", "IVoltage"));
                Assert.Equal(id, client.Contract.AddTask(new CyclicFreqTrigger(TimeSpan.FromHours(1)), Instantaneous("Meter15", "Meter15.I1", "II1")));
                client.Contract.AddTask(new CyclicFreqTrigger(TimeSpan.FromHours(1)), Instantaneous("Meter16", "Meter16.U12", "IVoltage"));

                Assert.True(client.Contract.RemoveServerItConfEltByServiceName("IVoltage", "Meter15", "tests"));
                var task = client.Contract.BrowseTasksByDevices("Meter15").Single();
                Assert.Equal("Meter15.I1", ((ActionConfigServiceServerItBase)task.Action).ConfEltList.Single().ServerITReference);
                Assert.Single(client.Contract.BrowseTasksByDevices("Meter16"));

                Assert.True(client.Contract.RemoveServerItConfEltByServiceName("II1", "Meter15", "tests"));
                Assert.Empty(client.Contract.BrowseTasksByDevices("Meter15"));
            }
        }

        // Statistics switched on for two tasks that then run: each one's average run time lies
        // between its shortest and longest run.
        [Fact]
        public void TheStatisticsOfActivatedTasksAverageTheirRuns()
        {
            using (var client = _service.Client())
            {
                foreach (var meter in new[] { "Meter17", "Meter18" })
                    client.Contract.AddTask(new ManualTrigger(DateTime.Now.AddSeconds(3)), Instantaneous(meter, meter + ".U12", "IU12"));
                client.Contract.ActivateStatistics(true);

                Func<List<TaskStatistic>> ran = () => client.Contract.GetTasksStatistic().Where(s => s.NbOccurency > 0 && (s.TaskInfo.Contains("Meter17.") || s.TaskInfo.Contains("Meter18."))).ToList();
                var until = DateTime.Now.AddSeconds(30);
                while (ran().Count < 2 && DateTime.Now < until) Thread.Sleep(500);
                Assert.Equal(2, ran().Count);
                Assert.All(ran(), s => Assert.InRange(s.AvgTimeWaitedForCompleteExecution, s.MinTimeWaitedForCompleteExecution, s.MaxTimeWaitedForCompleteExecution));
            }
        }

        // An array task run while its Device Communication service does not answer (none listens
        // here) still publishes its element, with bad quality.
        [Fact]
        public void AnArrayTaskPublishesItsElementWithBadQualityWhenTheDeviceCommunicationServiceIsDown()
        {
            var receiver = new MQTTClient();
            Assert.True(receiver.Connect("test-schedule-receiver-" + Guid.NewGuid()));
            try
            {
                var published = AnswerPublications(receiver);

                var action = new ActionConfigServerItArrayVar { DeviceId = "Meter20", ClientId = "tests", DcsIpAddress = "127.0.0.1", ServerItAddress = "mqtt" };
                var element = action.CreateServerItConfElt();
                element.ServerITReference = "Meter20.E1";
                element.ServiceTypeName = "IMeters";
                element.Index = 1;
                action.ConfEltList.Add(element);
                using (var client = _service.Client())
                {
                    Assert.NotEqual(0UL, client.Contract.AddTask(new ManualTrigger(DateTime.Now), action));
                }

                Assert.True(published.Task.Wait(TimeSpan.FromSeconds(60)), "nothing was published");
                var point = Assert.IsType<DataPointValuePayload>(published.Task.Result.Payload).DataPoints.Single();
                Assert.Equal("Meter20.E1", point.DataPointId);
                Assert.Equal(0, point.Quality);
            }
            finally
            {
                receiver.Disconnect();
            }
        }
    }
}
