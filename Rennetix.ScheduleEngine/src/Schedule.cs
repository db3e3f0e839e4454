/*
 * Exposes the schedule engine as a WCF service whose single instance takes every call, with
 * concurrent calls allowed and no synchronization context. Most operations check that m_engine is
 * not null and forward to it, returning 0, false or null if it is. AddTasks and
 * RemoveTasksByDevices loop over the single-item methods, so each item gets the same handling and
 * logging. The statistics operations read TaskStats directly from the engine's current task list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.ServiceModel;
using Rennetix.ScheduleWCFSidesItf;
using System.Globalization;
using log4net;
using Rennetix.ScheduleDataAccessLayer.Model;
using Rennetix.ScheduleDataAccessLayer;

namespace Rennetix.ScheduleEngine
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single
        , ConcurrencyMode = ConcurrencyMode.Multiple
        , UseSynchronizationContext = false)]
    public class Schedule : IScheduleEx1, ISchedule
    {
        private static readonly ILog s_logger = LogManager.GetLogger(typeof(Schedule));

        /// <summary>
        /// Every concurrent call uses this one engine, because the service runs as a single
        /// instance.
        /// </summary>
        private ScheduleEngine m_engine = new ScheduleEngine();

        public Schedule()
        {
        }

        #region IScheduleEx1 Membres

        public ulong AddTask(Trigger condition, ActionConfig action)
        {
            // Stays 0 if there is no engine to add the task.
            ulong res = 0;
            if (m_engine != null)
            {
                res = m_engine.AddTask(condition, action);
            }

            return res;
        }

        public bool RemoveServerItConfElt(string serverITReference, string deviceId, string clientId)
        {
            bool res = false;
            if (m_engine != null)
            {
                res = m_engine.RemoveServerItConfElt(serverITReference, deviceId, clientId);
            }

            return res;
        }

        public bool RemoveTask(ulong taskId)
        {
            bool res = false;
            s_logger.DebugFormat("TaskID={0}", taskId);
            if (m_engine != null)
            {
                res = m_engine.RemoveTask(taskId);
            }

            return res;
        }

        public bool RemoveServerItConfEltByServiceName(string serviceName, string deviceId, string clientId)
        {
            bool res = false;
            s_logger.Debug(string.Format("RemoveServerItConfEltByServiceName::ServiceName={0}::DeviceId={1}::ClientId={2}"
                , serviceName, deviceId, clientId));
            if (m_engine != null)
            {
                res = m_engine.RemoveServerItConfEltByServiceName(serviceName, deviceId, clientId);
            }

            return res;
        }

        public bool UpdateTask(ulong taskId, Trigger condition)
        {
            bool res = false;

            // Confirms the task exists before updating; for example, taskId 7 absent from the list
            // returns false without calling UpdateTask on the engine.
            IList<TaskBase> tasks = m_engine.BrowseTasks();
            TaskBase task = tasks.Where(p => p.Id == taskId).FirstOrDefault();
            if (task != null)
            {
                res = m_engine.UpdateTask(taskId, condition);
            }

            return res;
        }

        public bool UpdateTasks(List<TaskBase> modifiedTasks)
        {
            bool res = false;
            if (m_engine != null)
            {
                res = m_engine.UpdateTasks(modifiedTasks);
            }

            return res;
        }

        public IList<TaskBase> BrowseTasks()
        {
            IList<TaskBase> res = null;
            if (m_engine != null)
            {
                res = m_engine.BrowseTasks();
            }

            return res;
        }

        public IList<TaskBase> BrowseTasksByDevices(string deviceId)
        {
            IList<TaskBase> res = null;
            s_logger.DebugFormat("DeviceID={0}", deviceId);
            if (m_engine != null)
            {
                res = m_engine.BrowseTasksByDevices(deviceId);
            }

            return res;
        }

        public IList<TaskBase> BrowseTasksByDevices(string deviceId, string clientId)
        {
            IList<TaskBase> res = null;
            s_logger.DebugFormat("DeviceID={0},ClientId={1}", deviceId, clientId);
            if (m_engine != null)
            {
                res = m_engine.BrowseTasksByDevices(deviceId, clientId);
            }

            return res;
        }

        /// <summary>
        /// Yields one id per input task, in input order; a null sequence throws.
        /// </summary>
        public IEnumerable<ulong> AddTasks(IEnumerable<TaskConfig> tasks)
        {
            List<ulong> ids = new List<ulong>();
            foreach (var task in tasks)
            {
                ids.Add(AddTask(task.Trigger, task.Action));
            }
            return ids;
        }

        public bool RemoveTasksByDevices(string deviceId, string clientId)
        {
            bool res = false;
            try
            {
                s_logger.DebugFormat("DeviceID={0}::ClientID={1}", deviceId, clientId);
                if (m_engine != null)
                {
                    // Uses the public wrappers, so each removal is logged. If the lookup returns
                    // null, tasks.Count throws and the catch makes the result false.
                    var tasks = BrowseTasksByDevices(deviceId, clientId);
                    s_logger.DebugFormat("Tasks count={0}", tasks.Count);
                    foreach (var task in tasks)
                    {
                        RemoveTask(task.Id);
                    }
                    // Set once the loop finishes: the return values of the individual RemoveTask
                    // calls are not checked, so three tasks with one refused removal still give
                    // true.
                    res = true;
                }
            }
            catch (Exception ex)
            {
                // Logs the message with context first, then the full exception on a second entry.
                s_logger.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to RemoveTasksByDevices. deviceId:{0}, clientId:{1}, Exception: {2}", deviceId, clientId, ex.Message);
                s_logger.Error(ex);
            }

            return res;
        }

        public IEnumerable<TaskStatistic> GetTasksStatistic()
        {
            IList<TaskStatistic> result = new List<TaskStatistic>();

            // One statistic per task, in task-list order.
            foreach (var task in m_engine.ScheduleTasks.TaskList)
            {
                result.Add(task.TaskStats);
            }

            return result;
        }

        public void ActivateStatistics(bool activate)
        {
            foreach (var task in m_engine.ScheduleTasks.TaskList)
            {
                // Only tasks present at the time of the call are affected.
                task.TaskStats.IsActivated = activate;
            }
        }

        /// <summary>
        /// Retrieves the software Alarms' services names
        /// </summary>
        public AlarmDefinitions GetSoftwareAlarmsServices()
        {
            return Alarms.GetInstance().GetSoftAlarmsServices();
        }

        #endregion

        #region ISchedule Membres

        public void Start(bool keepExistingConfig = true)
        {
            s_logger.InfoFormat("START OF SCHEDULER.");

            if (m_engine != null)
            {
                // The engine is started with true whatever keepExistingConfig holds.
                m_engine.Start(true);
            }
        }

        public void Stop()
        {
            s_logger.InfoFormat("STOP OF SCHEDULER.");

            if (m_engine != null)
            {
                m_engine.Stop();
            }
        }

        #endregion
    }
}
