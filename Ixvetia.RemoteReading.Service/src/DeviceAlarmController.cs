/*
 * Keeps the device alarm tasks in the scheduler in line with the ActiveDeviceAlarm app setting.
 * UpdateAlarms starts a pass that either schedules the alarm task for every device that offers the
 * alarm service or deletes that task. It retries the pass every minute through a timer until a
 * pass succeeds, then invokes the done callback. ActiveAlarms schedules the same task for a single
 * device on demand. The singleton holds the scheduler, device service and device management
 * clients that all these steps use.
 */
using log4net;
using System;
using System.Diagnostics;
using System.Configuration;
using System.Linq;
using System.Timers;

namespace Ixvetia.RemoteReading.Service
{
    using Ixvetia.RemoteReading.Dto;
    using Ixvetia.RemoteReading.Message;
    using Ixvetia.RemoteReading.Client;

    /// <summary>
    /// To active or desactive alarm device
    /// </summary>
    public class DeviceAlarmController
    {
        #region constants
        private static ILog _logger = LogManager.GetLogger(typeof(DeviceAlarmController));
        /// <summary>
        /// Created eagerly when the type is initialised, so the constructor and its three service
        /// clients are set up once, before the first use of Instance.
        /// </summary>
        private static DeviceAlarmController _instance = new DeviceAlarmController();
        private DeviceManagementService _deviceManagementService;
        /// <summary>
        /// This name is sent as the service to look for in each device check, and as the id in the
        /// scheduler's add and delete requests.
        /// </summary>
        private const string _alarmServiceId = "IMaintenanceStatusFlags";
        private const string _appSettingActiveDeviceAlarm = "ActiveDeviceAlarm";
        private readonly TimeSpan _updateTimerRetryTimeSpan = TimeSpan.FromMinutes(1);
        #endregion constants

        #region variables
        private DeviceServiceService _dataService;
        private SchedulerService _taskService;
        #endregion variables

        #region constructors
        private DeviceAlarmController()
        {
            _taskService = new SchedulerService();
            _dataService = new DeviceServiceService();
            _deviceManagementService = new DeviceManagementService();
        }
        #endregion

        #region properties
        public static DeviceAlarmController Instance
        {
            get
            {
                return _instance;
            }
        }
        #endregion properties

        #region methods
        /// <summary>
        /// Update the alarms
        /// </summary>
        private System.Timers.Timer _updateTimer;
        /// <summary>
        /// The timer is created here but not started; only a failed pass in LaunchUpdate starts it.
        /// While the timer exists, further calls do nothing, so a pending retry cycle is not
        /// duplicated and the first callback passed is the one invoked.
        /// </summary>
        public void UpdateAlarms(Action done)
        {
            _logger.Info("Start device alarm update");
            if (_updateTimer == null)
            {
                _updateTimer = new System.Timers.Timer(_updateTimerRetryTimeSpan.TotalMilliseconds);
                _updateTimer.AutoReset = true;
                _updateTimer.Elapsed +=
                    (sender, e) => LaunchUpdate(done);

                // The first pass runs on the caller's thread; retries run on the timer's
                // thread-pool thread.
                LaunchUpdate(done);
            }
        }
        private void LaunchUpdate(Action doneCallback)
        {
            // Stays false if the chosen step throws, so an exception leads to a retry just as a
            // failed response does.
            var updateDone = false;

            try
            {
                if (IsDeviceAlarmEnable())
                    updateDone = ActiveAlarmDevices();
                else
                    updateDone = DeactiveAlarmDevices();
            }
            catch (Exception ex)
            {
                _logger.Error("Unable to update the device alarms", ex);
            }

            if (!updateDone)
            {
                _logger.Info(string.Format("Retry device alarm update in {0} mn", _updateTimerRetryTimeSpan.TotalMinutes));
                // AutoReset is true, so the timer keeps firing every minute and each tick runs
                // another pass until one succeeds.
                _updateTimer.Start();
            }
            else
            {
                _logger.Info("End of device alarm update");
                // Stopping and clearing the timer lets a later UpdateAlarms call start a fresh
                // cycle.
                _updateTimer?.Stop();
                _updateTimer = null;
                doneCallback?.Invoke();
            }
        }

        /// <summary>
        /// Active the alarms
        /// </summary>
        public void ActiveAlarms(bool activate, string deviceId, ClientDto client)
        {
            // Nothing happens when activate is false; no task is removed in that case.
            if (activate)
            {
                var w_timer = Stopwatch.StartNew();
                // The configuration check runs first, so the remote service check is skipped when
                // alarms are disabled. A null result (failed check) or a false result also skips
                // scheduling.
                if (IsDeviceAlarmEnable()
                    && AlarmServiceExist(deviceId, client) == true)
                {
                    try
                    {
                        _logger.InfoFormat("AlarmServiceExist::DeviceID='{0}'::Elapsed={1}", deviceId, w_timer.ElapsedMilliseconds);

                        var w_request = MessageFactory.CreateAddTaskRequest(
                            deviceId,
                            client,
                            TimeSpan.FromMinutes(1),
                            _alarmServiceId);
                        // A failed response and an exception both end in a log entry only; the
                        // caller gets no result back.
                        var w_response = _taskService.AddTask(w_request);
                        if (!w_response.Result.Success)
                        {
                           _logger.ErrorFormat("Unable to active the alarms::DeviceID='{0}'::Elapsed={1}", deviceId, w_timer.ElapsedMilliseconds);
                        }
                        else
                        {
                            _logger.DebugFormat("ActiveDeviceAlarms::DeviceID='{0}'::Elapsed={1}", deviceId, w_timer.ElapsedMilliseconds);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(string.Format("Unable to active the alarms::DeviceID='{0}'", deviceId), ex);
                    }
                }
            }
        }
        private bool IsDeviceAlarmEnable()
        {
            var w_isActiveDeviceAlarm = false;
            // A missing or unparsable ActiveDeviceAlarm setting counts as enabled; only a value
            // that parses as false disables alarms. For example, "False" disables them, while "no"
            // leaves them enabled.
            w_isActiveDeviceAlarm = Boolean.TryParse(ConfigurationManager.AppSettings[_appSettingActiveDeviceAlarm], out w_isActiveDeviceAlarm) ? w_isActiveDeviceAlarm : true;
            return w_isActiveDeviceAlarm;
        }
        private bool ActiveAlarmDevices()
        {
            bool w_result = false;            

            var w_requestBrowseDevice = MessageFactory.CreateBrowseDeviceRequest();
            var w_responseBrowseDevice = _deviceManagementService.BrowseDevice(w_requestBrowseDevice);
            if (w_responseBrowseDevice.Result.Success)
            {
                // TakeWhile stops at the first device whose check failed, and because the query is
                // lazy, the devices after it are not checked at all. Example: with five devices
                // and a failed check on the third, the list holds two items, so the count test
                // below fails and the pass returns false, which triggers a retry.
                var w_devicesWithAlarmServiceExist = w_responseBrowseDevice.Devices.Select(device =>
                        new
                        {
                            Device = device,
                            AlarmServiceExist = AlarmServiceExist(device.ID)
                        }
                    ).TakeWhile(item => item.AlarmServiceExist != null).ToList();

                // All device are results
                if (w_devicesWithAlarmServiceExist.Count == w_responseBrowseDevice.Devices.Count)
                {
                    // Devices whose check succeeded but did not report the service are left out. A
                    // browse that returns no devices still sends an add request, with an empty id
                    // list.
                    var w_deviceIdsWithAlarm = w_devicesWithAlarmServiceExist.Where(item => item.AlarmServiceExist == true).Select(item => item.Device.ID);                    
                    var w_requestAddTasks = MessageFactory.CreateAddTasksRequest(w_deviceIdsWithAlarm, TimeSpan.FromMinutes(1), _alarmServiceId);
                    var w_responseAddTasks = _taskService.AddTasks(w_requestAddTasks);
                    if (!w_responseAddTasks.Result.Success)
                    {
                        _logger.Error("Unable to active the alarms");
                    }
                    else
                    {
                        _logger.Debug("Device alarma activation done");
                        w_result = true;
                    }
                }
            }

            return w_result;
        }

        /// <summary>
        /// Deactive the alarms
        /// </summary>
        private bool DeactiveAlarmDevices()
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            bool w_result = false;
            try
            {
                // No device id is passed, so the delete request names only the alarm service id.
                var w_request = MessageFactory.CreateDeleteTaskRequest(
                    /*deviceId*/ null,
                    _alarmServiceId);
                var w_response = _taskService.DeleteTask(w_request);
                if (!w_response.Result.Success)
                {
                    _logger.Error(string.Format("Unable to deactive the alarms::Elapsed={0}", stopwatch.ElapsedMilliseconds));
                }
                else
                {
                    w_result = true;
                    _logger.Debug(string.Format("Deactive the alarms::Elapsed={0}", stopwatch.ElapsedMilliseconds));
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Unable to deactive the alarms", ex);
            }

            return w_result;
        }
        private bool? AlarmServiceExist(string deviceId, ClientDto client = null)
        {
            var w_request = new RequestCheckServices
            {
                Client = client,
                DeviceID = deviceId
            };
            w_request.Services.Add(_alarmServiceId);
            var w_response = _dataService.CheckServices(w_request);

            // Three-state result: null when the call fails, true when exactly one service comes
            // back, and false for any other count. The update pass treats null as a reason to
            // retry, and ActiveAlarms treats it as a reason not to schedule.
            return !w_response.Result.Success 
                ? default(bool?) 
                : w_response.Services.Count == 1;
        }
        #endregion methods
    }
}
