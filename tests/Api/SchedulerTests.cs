/*
 * Tests the scheduler API through the "Api" collection fixture. Each test that needs a device
 * registers one with AddDevice under its own name, sends a request through Scheduler and checks
 * the response's Success flag. It then reads back what was scheduled for that device with
 * ScheduledTasks. The Task helper builds each read as a 15-minute cyclic task, and Variable pulls
 * the data point back out of a scheduled task for comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.Message;
using Rennetix.ServerItExchange;
using Xunit;

namespace Rennetix.Tests.Api
{
    /// <summary>Scheduling device tasks through the API, from another process.</summary>
    [Collection("Api")]
    public class SchedulerTests
    {
        private readonly ApiServices _api;

        public SchedulerTests(ApiServices api)
        {
            _api = api;
        }

        /// <summary>
        /// Builds the request body for one task: a 15-minute cyclic trigger and a read of the named
        /// variable through the device's "Voltage" service. ATaskIsDeleted sends an equal body to
        /// delete what it added.
        /// </summary>
        private static TaskDto Task(string deviceId, string variable)
        {
            return new TaskDto
            {
                Trigger = new TriggerCyclicDto(TimeSpan.FromMinutes(15)),
                Action = new ActionServerITDto { DeviceID = deviceId, DeviceServiceName = "Voltage", VariableReference = variable },
            };
        }

        /// <summary>
        /// Casts the action to the server-IT config action and returns its one element's reference;
        /// Single throws if the task carries none or several elements, so such a task fails the
        /// test here.
        /// </summary>
        private static string Variable(Rennetix.ScheduleWCFSidesItf.TaskBase task)
        {
            return ((ActionConfigServiceServerItBase)task.Action).ConfEltList.Single().ServerITReference;
        }

        // A task reading a device's service every quarter hour is scheduled for the client.
        [Fact]
        public void ATaskIsAdded()
        {
            string id = _api.AddDevice("meter-scheduled");

            var result = _api.Scheduler(api => api.AddTask(new RequestAddTask(_api.Client, Task(id, "meter-scheduled.U"))));

            // The response's ToString is the assertion message, so a failure shows what the API
            // answered.
            Assert.True(result.Result.Success, result.ToString());
            var task = Assert.Single(_api.ScheduledTasks(id));
            // The DTO's 15-minute TriggerCyclicDto has to come back as a CyclicFreqTrigger with
            // the same Frequency; any other trigger type fails IsType.
            Assert.Equal(TimeSpan.FromMinutes(15), Assert.IsType<Rennetix.ScheduleWCFSidesItf.CyclicFreqTrigger>(task.Condition).Frequency);
            Assert.Equal("meter-scheduled.U", Variable(task));
            Assert.Equal(_api.Client.Identifier, task.Action.ClientId);
        }

        // A task reading a register of a device by Modbus is scheduled as a Modbus read.
        [Fact]
        public void AModbusTaskIsAdded()
        {
            string id = _api.AddDevice("meter-modbus");
            var task = new TaskDto
            {
                Trigger = new TriggerCyclicDto(TimeSpan.FromMinutes(15)),
                Action = new ActionGenericMODBUSValueDto { DeviceID = id, DeviceServiceName = "IReadProtocol", VariableReference = "modbus.U", FunctionCode = 3, StartAddress = 40, Len = 1 },
            };

            var result = _api.Scheduler(api => api.AddTask(new RequestAddTask(_api.Client, task)));

            Assert.True(result.Result.Success, result.ToString());
            // A Modbus read DTO (function code 3, start address 40, one register) is stored as
            // ActionConfigServerItGenericMODBUSValue, not as the server-IT action the other tests
            // cast to.
            Assert.IsType<ActionConfigServerItGenericMODBUSValue>(Assert.Single(_api.ScheduledTasks(id)).Action);
        }

        // Several tasks are scheduled in one request.
        [Fact]
        public void TasksAreAdded()
        {
            string first = _api.AddDevice("meter-first");
            string second = _api.AddDevice("meter-second");

            // One RequestAddTasks carries both tasks and gets one Success flag; each device must
            // then hold exactly its own task.
            var result = _api.Scheduler(api => api.AddTasks(new RequestAddTasks(_api.Client, new List<TaskDto> { Task(first, "first.U"), Task(second, "second.U") })));

            Assert.True(result.Result.Success, result.ToString());
            Assert.Equal("first.U", Variable(_api.ScheduledTasks(first).Single()));
            Assert.Equal("second.U", Variable(_api.ScheduledTasks(second).Single()));
        }

        // A task is deleted by its device and data point.
        [Fact]
        public void ATaskIsDeleted()
        {
            string id = _api.AddDevice("meter-unscheduled");
            Assert.True(_api.Scheduler(api => api.AddTask(new RequestAddTask(_api.Client, Task(id, "unscheduled.U")))).Result.Success);

            // The delete carries a fresh body equal to the one added, so only device and variable
            // tie it to the scheduled task.
            var result = _api.Scheduler(api => api.DeleteTask(new RequestDeleteTask(_api.Client, Task(id, "unscheduled.U"))));

            Assert.True(result.Result.Success, result.ToString());
            Assert.Empty(_api.ScheduledTasks(id));
        }

        // Statistics are switched on for the scheduled tasks and read.
        [Fact]
        public void TaskStatisticsAreActivatedAndRead()
        {
            string id = _api.AddDevice("meter-counted");
            Assert.True(_api.Scheduler(api => api.AddTask(new RequestAddTask(_api.Client, Task(id, "counted.U")))).Result.Success);

            var activated = _api.Scheduler(api => api.ActivateStatistics(new RequestActivateStatistics { Client = _api.Client, Activate = true }));
            var result = _api.Scheduler(api => api.TasksStatistic(new RequestTasksStatistic { Client = _api.Client }));

            Assert.True(activated.Result.Success, activated.ToString());
            Assert.True(result.Result.Success, result.ToString());
            // NotEmpty matters because Assert.All passes on an empty list.
            Assert.NotEmpty(result.TaskStatistic);
            Assert.All(result.TaskStatistic, statistic => Assert.True(statistic.IsActivated));
        }

        // The software alarms the Schedule service computes are listed with the services they read.
        [Fact]
        public void TheSoftwareAlarmsServicesAreListed()
        {
            var result = _api.Scheduler(api => api.GetSoftwareAlarmsServices(new RequestGetSoftAlarmsServices(_api.Client)));

            Assert.True(result.Result.Success, result.ToString());
            // Exactly one software alarm action is expected, reading exactly one service, of type
            // IVoltage.
            var alarm = Assert.Single(result.Alarms);
            Assert.Equal("ActionConfigServerItSoftThresholdAlarmsVar", alarm.ActionConfigName);
            Assert.Equal("IVoltage", Assert.Single(alarm.Services).Type);
        }
    }
}
