/*
 * Runs a scheduler that keeps a list of tasks, each pairing a trigger condition with an action,
 * and persists that list to XML files. Start composes MEF parts from the executing assembly and
 * from matching DLLs in the working folder. It then loads the user task file and the system task
 * file, using the discovered action and trigger types as known serialization types, and launches a
 * background thread that starts every task and waits on a stop event and an update event. Public
 * methods add, group, update and remove tasks, and most changes set the update event. The engine
 * thread answers each update with a save deferred by two seconds, and Stop forces a save, signals
 * the thread and joins it.
 */
using Rennetix.Helpers;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;
using Rennetix.ServerItExchange;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Timers;
using Ixvetia.Framework.Extension;
using Rennetix.ScheduleEngine.SystemTasks;
using log4net;

namespace Rennetix.ScheduleEngine
{
    public class ScheduleEngine : ISchedule, ISchedulable
    {
        #region MEF

        /// <summary>
        /// Filled by ComposeParts in Compose and unset before it runs, so ExtendedTypes, and every
        /// load or save that uses it, depends on Start having run first. This list and the next two
        /// only contribute runtime types for serialization.
        /// </summary>
        [ImportMany]
        public IEnumerable<ActionConfig> ActionBaseList { get; set; }

        [ImportMany]
        public IEnumerable<ActionConfigSystem> ActionSystemList { get; set; }

        [ImportMany]
        public IEnumerable<Trigger> TriggerList { get; set; }

        /// <summary>
        /// Action implementations; Start merges them into ActionCodeList, where tasks find their
        /// code by matching ActionType.
        /// </summary>
        [ImportMany]
        public IEnumerable<ActionCode> ActionsList { get; set; }

        #endregion MEF

        #region IScheduleService Members

        /// <summary>
        /// Created only once, by the first Start; later Start calls reload configuration but reuse
        /// this thread.
        /// </summary>
        private Thread m_EngineThread = null;
        private Tasks m_scheduleTasks = null;
        /// <summary>
        /// Manual-reset, so once Stop sets it, it stays set and the engine thread's wait loop ends
        /// for good.
        /// </summary>
        ManualResetEvent m_StopEvt;
        /// <summary>
        /// Auto-reset, so several Set calls made before the engine thread wakes collapse into one
        /// wake-up and one deferred save.
        /// </summary>
        AutoResetEvent m_UpdateEvt;
        /// <summary>
        /// Created lazily by SaveConfig(bool) as a single-shot two-second timer used to defer
        /// writes.
        /// </summary>
        private System.Timers.Timer _backupTimer;
        private log4net.ILog m_Log = log4net.LogManager.GetLogger(typeof(Rennetix.ScheduleEngine.ScheduleEngine));

        /// <summary>
        /// File names relative to the process's current directory, read and written through
        /// BasicSerialization.
        /// </summary>
        public static readonly string CONFIGNAME = "ScheduleEngineCfg.xml";
        public static readonly string SYSTEM_CONFIGNAME = "SystemTasks.xml";

        /// <summary>
        /// ActionCodeList starts empty so the Union in Start has a non-null source, and
        /// ScheduleTasks starts as an empty container.
        /// </summary>
        public ScheduleEngine()
        {
            ActionCodeList = new List<ActionCode>();
            m_StopEvt = new ManualResetEvent(false);
            m_UpdateEvt = new AutoResetEvent(false);
            ScheduleTasks = new Tasks();
        }

        public IEnumerable<ActionCode> ActionCodeList { get; set; }

        public Tasks ScheduleTasks
        {
            get
            {
                return m_scheduleTasks;
            }
            set
            {
                m_scheduleTasks = value;
            }
        }

        /// <summary>
        /// Raised by every task started through StartTask; the sender is cast to Task without a
        /// check. A one-shot task is unsubscribed before RemoveTask so it can't notify again, and
        /// RemoveTask still refuses tasks whose action is ActionConfigSystem. A Saveconfig request
        /// sets the update event and is then cleared, so each request leads to one deferred save.
        /// </summary>
        public void OnTaskExecuted(object sender, EventArgs e)
        {
            if ((sender as Task).Condition.OneShot)
            {
                (sender as Task).TaskExecuted -= OnTaskExecuted;
                RemoveTask((sender as Task).Id);
            }

            if ((sender as Task).Action.Saveconfig)
            {
                m_UpdateEvt.Set();
                (sender as Task).Action.Saveconfig = false;
            }
        }

        /// <summary>
        /// Extra assemblies are optional; Start passes null, so only the executing assembly and the
        /// three DLL name patterns in the current directory are scanned. ComposeParts fills the
        /// ImportMany properties on this instance.
        /// </summary>
        private void Compose(IEnumerable<Assembly> ass = null)
        {
            AggregateCatalog catalogAgg;

            if (ass != null)
            {
                catalogAgg = new AggregateCatalog(from a in ass select new AssemblyCatalog(a));
            }
            else
            {
                catalogAgg = new AggregateCatalog();
            }

            m_Log.Debug(catalogAgg.ToString());

            catalogAgg.Catalogs.Add(new AssemblyCatalog(Assembly.GetExecutingAssembly()));
            // with a folder catalog, we can easily add pluggable business component installed on client
            // the only need is to install deployment bit in dll search path
            catalogAgg.Catalogs.Add(new DirectoryCatalog(@".", "Rennetix.Schedule*.dll"));
            catalogAgg.Catalogs.Add(new DirectoryCatalog(@".", "Rennetix.Histo*.dll"));
            catalogAgg.Catalogs.Add(new DirectoryCatalog(@".", "Rennetix.ServerIt*.dll"));

            foreach (ComposablePartCatalog catalog in catalogAgg.Catalogs)
            {
                m_Log.Debug(catalog.ToString());
            }

            CompositionContainer container = new CompositionContainer(catalogAgg);

            container.ComposeParts(this);
        }

        /// <summary>
        /// Order matters: Compose fills the imported lists, ActionsList is merged into
        /// ActionCodeList, and the user file is loaded before the system file, so system tasks
        /// whose action Id already exists are skipped and new ids continue from the current
        /// maximum. With keepExistingConfig false the user file is not read.
        /// </summary>
        public void Start(bool keepExistingConfig = true)
        {
            Compose(null);
            ActionCodeList = ActionCodeList.Union(ActionsList).Distinct();
            ReloadConfig(keepExistingConfig, ExtendedTypes.ToArray());
            ReloadSystemConfig(ExtendedTypes.ToArray());

            if (m_EngineThread == null)
            {
                m_EngineThread = new Thread(Engine);
                m_EngineThread.Start();
            }

            m_Log.InfoFormat(CultureInfo.InvariantCulture, "SCHEDULE ENGINE STARTED!");
        }

        /// <summary>
        /// Must follow Start, since the thread field is set only there. The forced save writes now
        /// and cancels any pending deferred save; Join then waits until the engine loop exits and
        /// does its own final forced save.
        /// </summary>
        public void Stop()
        {
            m_Log.InfoFormat(CultureInfo.InvariantCulture, "Stop of schedule engine => save of tasks list configuration");
            SaveConfig(true);
            m_StopEvt.Set();
            m_EngineThread.Join();
            m_Log.InfoFormat(CultureInfo.InvariantCulture, "SCHEDULE ENGINE STOPPED!");
        }

        /// <summary>
        /// Returns 0 when no ActionCode matches the action's type, otherwise the id of the last
        /// task touched. The action is treated as a ServerIt service action carrying configuration
        /// elements, and freqTasks selects existing cyclic-frequency device tasks with the same
        /// action type, client and device.
        /// </summary>
        public ulong AddTask(Trigger condition, ActionConfig action)
        {
            ulong res = 0;

            m_Log.InfoFormat("AddTask::Trigger=[{0}]::Action=[{1}]", condition, action);
            ActionCode actionCode = ActionCodeList.FirstOrDefault(a => a.ActionType == action.ActionType);

            if (actionCode != null)
            {
                ActionConfigServiceServerItBase deviceAction = action as ActionConfigServiceServerItBase;
                CyclicFreqTrigger cyclicTrigger = condition as CyclicFreqTrigger;

                // freqTasks is a deferred LINQ query, so each FirstOrDefault below runs it again
                // rather than reading a snapshot.
                IEnumerable<TaskBase> freqTasks = ScheduleTasks.TaskList.Where(item => item.Action is DeviceActionConfig && item.Condition is CyclicFreqTrigger)
                                                                        .Where(item => item.Action != null && item.Condition != null)
                                                                        .Where(item => item.Action.ActionType == deviceAction.ActionType)
                                                                        .Where(item => (item.Action as DeviceActionConfig).ClientId == deviceAction.ClientId)
                                                                        .Where(item => (item.Action as DeviceActionConfig).DeviceId == deviceAction.DeviceId);

                // Grouping mode moves each element into the task with the same frequency. Example:
                // element A held by task 5 at 10 s, new request at 30 s, task 7 runs at 30 s: the
                // two tasks differ, so A is removed from 5 and added to 7, and res becomes 7.
                if (action.CanGroupAction)
                {
                    foreach (IServerItConfElt newConfElt in deviceAction.ConfEltList)
                    {
                        TaskBase freqEqualitytask = freqTasks.FirstOrDefault(item => ((CyclicFreqTrigger)item.Condition).Frequency == cyclicTrigger.Frequency);

                        TaskBase currentTask = freqTasks.FirstOrDefault(item => ((ActionConfigServiceServerItBase)item.Action).ConfEltList.Any(confElt => confElt.ServerITReference == newConfElt.ServerITReference));

                        // A null currentTask also differs from a found frequency task;
                        // RemoveFromTask then does nothing, and the element is simply added.
                        if (currentTask != freqEqualitytask)
                        {
                            RemoveFromTask(currentTask, newConfElt);
                        }

                        if (freqEqualitytask != null)
                        {
                            if (currentTask != freqEqualitytask)
                            {
                                res = AddToTask(freqEqualitytask, newConfElt);
                            }
                            else
                            {
                                // The element already sits in a task of the requested frequency,
                                // so only the action settings are refreshed; res is left unchanged
                                // here and can stay 0.
                                currentTask?.Action?.Update(action);
                            }
                        }
                        else
                        {
                            // No task has this frequency yet, so a task is built from the whole
                            // incoming action.
                            res = CreateNewTask(condition, action, actionCode);
                        }
                    }
                }
                else
                {
                    // Without grouping only the first element is considered: it is taken out of
                    // any task holding its reference, and a new task is always created.
                    IServerItConfElt newConfElt = deviceAction.ConfEltList.FirstOrDefault();

                    TaskBase currentTask = freqTasks.FirstOrDefault(item => ((ActionConfigServiceServerItBase)item.Action).ConfEltList.Any(confElt => confElt.ServerITReference == newConfElt.ServerITReference));

                    if (currentTask != null)
                    {
                        RemoveFromTask(currentTask, newConfElt);
                    }

                    res = CreateNewTask(condition, action, actionCode);
                }
            }

            return res;
        }

        /// <summary>
        /// Removes one reference from every cyclic device task of this client and device. A task
        /// left with no elements is dropped by RemoveFromTask. ret starts true, and an exception is
        /// logged, not rethrown.
        /// </summary>
        public bool RemoveServerItConfElt(string serverITReference, string deviceId, string clientId)
        {
            m_Log.InfoFormat("RemoveVariable::ServerITReference={0}::DeviceId={1}", serverITReference, deviceId);
            bool ret = true;
            try
            {
                IEnumerable<TaskBase> tasksToRemove = ScheduleTasks.TaskList.Where(item => item.Action is DeviceActionConfig && item.Condition is CyclicFreqTrigger)
                                                            .Where(item => item.Action != null && item.Condition != null)
                                                            .Where(item => (item.Action as DeviceActionConfig).ClientId == clientId)
                                                            .Where(item => (item.Action as DeviceActionConfig).DeviceId == deviceId);

                // ToList snapshots the matches because RemoveFromTask can remove tasks from the
                // list during the loop.
                foreach (TaskBase task in tasksToRemove.ToList())
                {
                    IServerItConfElt confElt = (task.Action as ActionConfigServiceServerItBase).ConfEltList.FirstOrDefault(item => item.ServerITReference == serverITReference);
                    RemoveFromTask(task, confElt);
                    ret = true;
                }
            }
            catch (Exception exc)
            {
                m_Log.Error("Exception in RemoveServerItConfElt", exc);
            }
            return ret;
        }

        /// <summary>
        /// An empty client or device id acts as a wildcard, and the trigger type is not filtered.
        /// Returns true once any device task matched, even if it held no matching element;
        /// exceptions are logged and give false only if none matched before.
        /// </summary>
        public bool RemoveServerItConfEltByServiceName(string serviceName, string deviceId, string clientId)
        {
            bool ret = false;
            try
            {
                IEnumerable<TaskBase> tasksToRemove = ScheduleTasks.TaskList.Where(item => item.Action is DeviceActionConfig)
                                                            .Where(item => item.Action != null)
                                                            .Where(item => (clientId.IsNullOrEmpty()) || (item.Action as DeviceActionConfig).ClientId == clientId)
                                                            .Where(item => (deviceId.IsNullOrEmpty()) || (item.Action as DeviceActionConfig).DeviceId == deviceId);

                foreach (TaskBase task in tasksToRemove.ToList())
                {
                    ActionConfigServiceServerItBase actionConfig = task.Action as ActionConfigServiceServerItBase;
                    if (actionConfig != null)
                    {
                        // An element keeps a service name that resolves as the type's full name, so the name as
                        // clients know it (IVoltage) is matched by the type's own name.
                        IServerItConfElt confElt = (actionConfig).ConfEltList.FirstOrDefault(item => item.ServiceTypeName == serviceName || item.ServiceType?.Name == serviceName);
                        RemoveFromTask(task, confElt);
                    }
                    ret = true;
                }
            }
            catch (Exception exc)
            {
                m_Log.Error("Exception in RemoveServerItConfElt", exc);
            }
            return ret;
        }

        /// <summary>
        /// Returns false for an unknown id or a system task. The task is stopped before it leaves
        /// the list so it can't fire afterwards.
        /// </summary>
        public bool RemoveTask(ulong taskId)
        {
            TaskBase task = GetTask(taskId);

            bool ret = false;

            if (task != null && !(task.Action is ActionConfigSystem))
            {
                task.Stop();
                m_Log.InfoFormat("Remove task::Task='{0}'", task.Id);
                ScheduleTasks.RemoveTask(task);
                m_UpdateEvt.Set();
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Replaces only the trigger; the action is left as it is.
        /// </summary>
        public bool UpdateTask(ulong taskId, Trigger condition)
        {
            bool ret = false;
            TaskBase task = GetTask(taskId);
            if (task != null)
            {
                task.Update(condition);
                m_UpdateEvt.Set();
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Each incoming task is matched by Id; its action is applied before its condition. An
        /// unknown id makes the result false but doesn't stop the others from being applied. A null
        /// or empty list returns false.
        /// </summary>
        public bool UpdateTasks(List<TaskBase> modifiedTasks)
        {
            bool ret = true;
            if (modifiedTasks != null && modifiedTasks.Count() > 0)
            {
                foreach (TaskBase task in modifiedTasks)
                {
                    TaskBase ScheduledTask = GetTask(task.Id);
                    if (ScheduledTask != null)
                    {
                        ScheduledTask.Action.Update(task.Action);
                        ScheduledTask.Update(task.Condition);
                        m_UpdateEvt.Set();
                    }
                    else
                    {
                        ret = false;
                    }
                }
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Returns a new list holding the engine's own task objects, taken without the reader lock.
        /// </summary>
        public IList<TaskBase> BrowseTasks()
        {
            return ScheduleTasks.TaskList.ToList();
        }

        /// <summary>
        /// Returns null when there is no task container or the reader lock can't be taken, and an
        /// empty list when nothing matches.
        /// </summary>
        public IList<TaskBase> BrowseTasksByDevices(string deviceId)
        {
            List<TaskBase> items = null;

            if (ScheduleTasks != null)
            {
                if (ScheduleTasks.AcquireReaderLock())
                {
                    try
                    {
                        items = ScheduleTasks.TaskList.Where<TaskBase>(t => t.Action is DeviceActionConfig
                                                                            && (t.Action as DeviceActionConfig).DeviceId == deviceId).ToList();
                    }
                    finally
                    {
                        ScheduleTasks.ReleaseReaderLock();
                    }
                }
                else
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to BrowseTasksByDevices. Problem to get the mutex");
                }
            }

            return items;
        }

        /// <summary>
        /// A task with no client id, or a caller passing an empty client id, matches any client;
        /// the device id must match exactly.
        /// </summary>
        public IList<TaskBase> BrowseTasksByDevices(string deviceId, string clientId)
        {
            List<TaskBase> items = null;

            if (ScheduleTasks != null)
            {
                if (ScheduleTasks.AcquireReaderLock())
                {
                    try
                    {
                        items = ScheduleTasks.TaskList.Where<TaskBase>(t => (string.IsNullOrEmpty(t.Action.ClientId)
                                                                            || string.IsNullOrEmpty(clientId)
                                                                            || t.Action.ClientId == clientId)
                                                                            && t.Action is DeviceActionConfig
                                                                            && (t.Action as DeviceActionConfig).DeviceId == deviceId).ToList();
                    }
                    finally
                    {
                        ScheduleTasks.ReleaseReaderLock();
                    }
                }
                else
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to BrowseTasksByDevices. Problem to get the mutex");
                }
            }

            return items;
        }
        #endregion IScheduleService Members

        #region TasksMgt

        /// <summary>
        /// Null task or element is a no-op. The element is found by ServerITReference, not by
        /// object identity. Removing the last element removes the whole task, except system tasks,
        /// which RemoveTask refuses.
        /// </summary>
        private void RemoveFromTask(TaskBase task, IServerItConfElt confElt)
        {
            if (task != null && confElt != null)
            {
                ActionConfigServiceServerItBase action = task.Action as ActionConfigServiceServerItBase;
                IServerItConfElt info = action.ConfEltList.FirstOrDefault(item => item.ServerITReference == confElt.ServerITReference);

                if (info != null)
                {
                    m_Log.InfoFormat("Remove action::Task='{0}::ConfElt='{1}'", task.Id, info.ServerITReference);
                    action.ConfEltList.Remove(info);
                    if (!action.ConfEltList.Any())
                    {
                        RemoveTask(task.Id);
                    }
                    m_UpdateEvt.Set();
                }
            }
        }

        /// <summary>
        /// Appends without checking for duplicates; AddTask calls it only after taking the element
        /// out of any other task in the group.
        /// </summary>
        private ulong AddToTask(TaskBase task, IServerItConfElt confElt)
        {
            m_Log.InfoFormat("Add action::Task='{0}::ConfElt='{1}'", task.Id, confElt);

            (task.Action as ActionConfigServiceServerItBase).ConfEltList.Add(confElt);
            m_UpdateEvt.Set();

            return task.Id;
        }

        /// <summary>
        /// OnBeforeAddTask lets the action code prepare the action before the task is built. The
        /// task is started before it is added to the list, and its Id comes from Task's id
        /// generator.
        /// </summary>
        private ulong CreateNewTask(Trigger condition, ActionConfig action, ActionCode actionCode)
        {
            actionCode.OnBeforeAddTask(action);

            Task newTask = new Task(action)
            {
                Action = action,
                Condition = condition,
                ActionCode = actionCode
            };
            StartTask(newTask);
            m_Log.InfoFormat("Add task::Task='{0}'", newTask.Id);
            ScheduleTasks.AddTask(newTask);
            m_UpdateEvt.Set();

            return newTask.Id;
        }

        #endregion TasksMgt

        /// <summary>
        /// Seeds the id generator from the largest existing id so loaded system tasks get new,
        /// non-colliding ids. Load or add errors are caught and logged.
        /// </summary>
        private void ReloadSystemConfig(Type[] extendedTypes)
        {
            try
            {
                List<TaskBase> newTasks = LoadSystemConfig(extendedTypes);
                List<TaskBase> tasksToAdd = new List<TaskBase>();

                if (ScheduleTasks.Any())
                {
                    Task.InitIdGenFromExisting(ScheduleTasks.GetMaxId());
                }

                if (ScheduleTasks.AcquireReaderLock())
                {
                    try
                    {
                        // A system task is added only when no existing task has an action with the
                        // same Id, so repeated Start calls don't duplicate it. Each one is rebuilt
                        // as a Task, the type the engine thread casts to, keeping its condition,
                        // last result and statistics.
                        newTasks.ForEach(t =>
                        {
                            if (ScheduleTasks.TaskList.Where(s => s.Action.Id == t.Action.Id).Count() == 0)
                            {
                                tasksToAdd.Add(new Task(t.Action)
                                {
                                    ActionCode = ActionCodeList.FirstOrDefault(a => a.ActionType == t.Action.ActionType),
                                    Condition = t.Condition,
                                    LastExecutionOk = t.LastExecutionOk,
                                    TaskStats = t.TaskStats
                                });
                            }
                        });
                    }
                    finally
                    {
                        ScheduleTasks.ReleaseReaderLock();
                    }
                }
                else
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to ReloadSystemConfig. Problem to get the mutex");
                }

                // Additions are collected under the reader lock and added only after it is
                // released, so the list isn't changed while it is being read.
                foreach (TaskBase task in tasksToAdd)
                {
                    ScheduleTasks.AddTask(task);
                }

                m_UpdateEvt.Set();
            }
            catch (Exception e)
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture, "An error occured while trying to load system task : {0}", new object[] { e.ToString() });
            }
        }

        /// <summary>
        /// The user file is read only when keepExistingConfig is true. Loaded tasks get their
        /// ActionCode looked up by ActionType; a type with no match leaves it null.
        /// </summary>
        private void ReloadConfig(bool keepExistingConfig, Type[] extendedTypes)
        {
            try
            {
                if (keepExistingConfig)
                {
                    ScheduleTasks.SetTaskList(LoadConfig(extendedTypes));
                    if (ScheduleTasks != null && ScheduleTasks.TaskList != null)
                    {
                        if (ScheduleTasks.Any())
                        {
                            Task.InitIdGenFromExisting(ScheduleTasks.GetMaxId());
                        }

                        if (ScheduleTasks.AcquireReaderLock())
                        {
                            try
                            {
                                foreach (TaskBase task in ScheduleTasks.TaskList)
                                {
                                    task.ActionCode = ActionCodeList.FirstOrDefault(a => a.ActionType == task.Action.ActionType);
                                }
                            }
                            finally
                            {
                                ScheduleTasks.ReleaseReaderLock();
                            }
                        }
                        else
                        {
                            m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to BrowseTasksByDevices. Problem to get the mutex");
                        }
                        m_UpdateEvt.Set();
                    }
                }
            }
            catch (Exception e)
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture, "An error occured while trying to load schedule tasks from {0} : {1}", new object[] { CONFIGNAME, e.ToString() });
            }

            // A missing or unreadable file leaves a null container or list. An empty list is put
            // in its place and written at once, so the file exists for the next start.
            if (ScheduleTasks == null || ScheduleTasks.TaskList == null)
            {
                if (ScheduleTasks == null)
                {
                    ScheduleTasks = new Tasks();
                }
                if (ScheduleTasks.TaskList == null)
                {
                    ScheduleTasks.SetTaskList(new List<TaskBase>());
                }
                SaveConfig(true);
            }
        }

        /// <summary>
        /// The "as" cast yields null when the loaded object is not a List&lt;TaskBase&gt;.
        /// </summary>
        private List<TaskBase> LoadConfig(Type[] extendedTypes)
        {
            return Rennetix.Helpers.BasicSerialization.LoadConfiguration(CONFIGNAME, typeof(List<TaskBase>), extendedTypes) as List<TaskBase>;
        }

        private List<TaskBase> LoadSystemConfig(Type[] extendedTypes)
        {
            return Rennetix.Helpers.BasicSerialization.LoadConfiguration(SYSTEM_CONFIGNAME, typeof(List<TaskBase>), extendedTypes) as List<TaskBase>;
        }

        /// <summary>
        /// Known types for the XML serializer: the task and trigger base types plus the runtime
        /// type of every imported action, system action and trigger; Union drops duplicates.
        /// </summary>
        private IEnumerable<Type> ExtendedTypes
        {
            get
            {
                Type[] types = new Type[]
                {
                        typeof(Task),
                        typeof(Trigger),
                        typeof(TaskBase)
                };
                return types.Union(from a in ActionBaseList select a.GetType()
                       ).Union(from a in ActionSystemList select a.GetType()
                       ).Union(from t in TriggerList select t.GetType());
            }
        }

        /// <summary>
        /// Saving only reads the list, so a reader lock is enough. Write errors are logged, and the
        /// lock is always released.
        /// </summary>
        private void SaveConfig()
        {
            if (ScheduleTasks != null)
            {
                if (ScheduleTasks.AcquireReaderLock())
                {
                    try
                    {
                        BasicSerialization.SaveConfiguration(ScheduleTasks.TaskList.ToList(), CONFIGNAME, ExtendedTypes.ToArray());

                        m_Log.InfoFormat(CultureInfo.InvariantCulture, "SaveConfig():{0}", new object[] { CONFIGNAME });
                    }
                    catch (Exception e)
                    {
                        m_Log.ErrorFormat(CultureInfo.InvariantCulture, "ERROR in schedule SaveConfig():{1}. Exception: {0}", new object[] { e.Message, CONFIGNAME });
                    }
                    finally
                    {
                        ScheduleTasks.ReleaseReaderLock();
                    }
                }
                else
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to SaveConfig. Problem to get the mutex");
                }
            }
        }

        /// <summary>
        /// Debounces writes: every call cancels the pending timer. force writes now; otherwise the
        /// timer restarts, so a burst ends in one write two seconds after the last call. Example:
        /// updates at 0, 1 and 1.5 s give one write at about 3.5 s. Elapsed runs on a thread-pool
        /// thread.
        /// </summary>
        private void SaveConfig(bool force)
        {
            if (_backupTimer == null)
            {
                _backupTimer = new System.Timers.Timer(2000);
                _backupTimer.Elapsed += (sender, e) =>
                {
                    SaveConfig();
                };
                _backupTimer.AutoReset = false;
            }

            _backupTimer.Stop();

            if (force)
            {
                SaveConfig();
            }
            else
            {
                _backupTimer.Start();
            }
        }

        /// <summary>
        /// Subscribes before starting so an execution that happens right away still reaches
        /// OnTaskExecuted.
        /// </summary>
        private void StartTask(Task task)
        {
            task.TaskExecuted += OnTaskExecuted;
            task.Start();
        }

        /// <summary>
        /// Starts every loaded task under the reader lock, then waits with an infinite timeout (-1
        /// ms). WaitAny returns the index of the signalled handle: 1 schedules a deferred save, 0
        /// ends the loop, and a final forced save follows. After an exception the forced save still
        /// runs before logging.
        /// </summary>
        protected virtual void Engine()
        {
            if (ScheduleTasks.AcquireReaderLock())
            {
                try
                {
                    foreach (Task task in ScheduleTasks.TaskList)
                    {
                        StartTask(task);
                    }
                }
                finally
                {
                    ScheduleTasks.ReleaseReaderLock();
                }
            }
            else
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to Engine. Problem to get the mutex");
            }
            TimeSpan timeout = TimeSpan.FromMilliseconds(-1);
            WaitHandle[] stopTriggers = new WaitHandle[2];
            int eventRes = 0;
            stopTriggers[0] = m_StopEvt;
            stopTriggers[1] = m_UpdateEvt;
            try
            {
                while ((eventRes = WaitHandle.WaitAny(stopTriggers, timeout)) != 0)
                {
                    if (eventRes == 1)
                    {
                        SaveConfig(false);
                    }
                }
                SaveConfig(true);
            }
            catch (Exception e)
            {
                SaveConfig(true);
                m_Log.ErrorFormat(CultureInfo.InvariantCulture, "ERROR in schedule Engine. Exception: {0}", new object[] { e.Message });
            }
        }

        /// <summary>
        /// Callers treat a null result as an unknown id.
        /// </summary>
        private TaskBase GetTask(ulong id)
        {
            return ScheduleTasks.GetTask(id);
        }

        /// <summary>
        /// Public entry to saving: force true writes now, false defers the write by two seconds.
        /// </summary>
        public void Save(bool force)
        {
            SaveConfig(force);
        }
    }
}
