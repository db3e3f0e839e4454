/*
 * Runs scheduler actions on their own background threads and decides when each one may start. A
 * concrete ActionCode subclass supplies DoTheJob. StartNew wraps each ActionConfig in an
 * ActionThread whose thread runs the job, passes the result to the caller's callback, then raises
 * ThreadExecuted. ActionThreadList keeps those entries under a ReaderWriterLock and owns a manager
 * thread that re-evaluates the list whenever its update event is signaled: on add, on completion,
 * on stop, or through RefreshThreadList. In sequential mode a new entry starts only while no
 * entry's thread is alive; in parallel mode each ActionConfig's CanRunParallel picks the entries
 * to start. A separate comparer treats two cyclic-frequency triggers as equal when their
 * frequencies match.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using log4net;
using System.Globalization;
using System.Collections.ObjectModel;
using Rennetix.ScheduleWCFSidesItf;

namespace Rennetix.ScheduleWCFSidesItf
{
    /// <summary>
    /// Class that implement an action to execute by the scheduler engine
    /// </summary>
    [Serializable]
    public abstract class ActionCode
    {

        #region attributes

        /// <summary>
        /// Copied into the list's CanParallelized by the constructor; it selects the parallel or
        /// the sequential branch of UpdateThreadList.
        /// </summary>
        private bool m_canBeParallelized;

        #endregion

        #region Properties

        /// <summary>
        /// the action type
        /// </summary>
        public virtual string ActionType
        {
            get;
            protected set;
        }

        #endregion


        #region Methods

        /// <summary>
        /// Runs on the action's own background thread. The returned value goes to the StartNew
        /// callback, and a thrown exception is logged and reported to the callback as false.
        /// </summary>
        protected abstract bool DoTheJob(ActionConfig config);


        /// <summary>
        /// Raised by Stop with the ActionConfig as sender and null event args, before the list
        /// entry is dropped. StopThread never ends the worker thread itself, so subscribing here is
        /// how a subclass can make DoTheJob return early.
        /// </summary>
        protected event EventHandler  StopTreatmentEvent;



        /// <summary>
        /// Constructor
        /// </summary>
        /// <version>1.0.0</version>
        public ActionCode(bool canBeParallelized)
        {
            m_canBeParallelized = canBeParallelized;
            // Field initializers run before the constructor body, so m_actionThreadLst already
            // exists here. Each ActionCode instance has its own list and its own manager thread.
            m_actionThreadLst.CanParallelized = m_canBeParallelized;

        }

        /// <summary>
        /// Stop the action
        /// </summary>
        public virtual void Stop(ActionConfig action)
        {

            // With no subscribers the event field is null, so the raise is skipped and only the
            // list entry is dropped.
            if (StopTreatmentEvent != null)
            {
                StopTreatmentEvent(action, null);
            }
            m_actionThreadLst.StopThread(action);
        }


        /// <summary>
        /// The parameterless ActionThreadList constructor starts the manager thread immediately, so
        /// it is already waiting when the first action is added.
        /// </summary>
        private ActionThreadList m_actionThreadLst = new ActionThreadList();

        private ILog m_Log = LogManager.GetLogger(typeof(ActionCode));
        /// <summary>
        /// Named logger shared with ActionThreadList; it carries the debug traces of the scheduling
        /// decisions.
        /// </summary>
        private ILog _loggerSchedulerEngine = LogManager.GetLogger("SchedulerEngine");

        private object thisLock = new object();


        /// <summary>
        /// Start the action
        /// </summary>
        public virtual void StartNew(ActionConfig actionConfig, Action<bool> cbFinished)
        {

            // For example, a calling thread named "05.ThreadTreatment" and a config of type
            // FooConfig give "05.ThreadTreatment.FooConfig". An unnamed calling thread contributes
            // an empty prefix.
            string actionToStart = string.Format("{0}.{1}", Thread.CurrentThread.Name, actionConfig.GetType().Name);
            try
            {
                _loggerSchedulerEngine.DebugFormat("StartNew: New action to start:{0}, ActionConfig:{1}", actionToStart,actionConfig.ToString());
                // The snapshot is copied under the writer lock. If the lock times out it is null,
                // FirstOrDefault then throws ArgumentNullException, and the catch below passes
                // that exception on to the caller.
                List<ActionThread> actionThreads = m_actionThreadLst.DuplicateActionThreadList();
                
                // Duplicates are detected with ActionConfig.Equals. When a match is queued or
                // running, nothing is added and cbFinished is never invoked for this request.
                ActionThread actionCfgAlreadyinLst = actionThreads.FirstOrDefault((at) => { return at.ActionCfg.Equals(actionConfig); });
                


                if (actionCfgAlreadyinLst == null)
                {

                    ActionThread actionThread = new ActionThread(actionConfig);

                    // The delegate captures actionThread, which is fully built before the thread
                    // can run, because the thread is started only later by ActionThread.Start from
                    // UpdateThreadList.
                    actionThread.ActThread = new Thread(delegate() { DoTheJobAndSignalItIsFinished(actionThread, actionConfig, cbFinished); });
                    actionThread.ActThread.IsBackground = true;
                    // -----------------------------------
                    // Bind to the event of end of thread 
                    // -----------------------------------
                    actionThread.ThreadExecuted += new EventHandler(m_actionThreadLst.OnThreadExecuted);

                    // The setter writes Thread.Name, which can be assigned only once per thread,
                    // so ActThread must be set before this line and Name must not be set again.
                    actionThread.Name = actionToStart;
                    _loggerSchedulerEngine.DebugFormat("StartNew thread for this action:{0}", actionToStart);
                    // AddActionThread runs an update pass on this calling thread and also signals
                    // the manager thread, so the new action may already be started when StartNew
                    // returns.
                    m_actionThreadLst.AddActionThread(actionThread);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Called before a task is added for the given configuration.
        /// </summary>
        /// <param name="config"></param>
        public virtual void OnBeforeAddTask(ActionConfig config)
        {

        }

        #region Code Execution Management

        /// <summary>
        /// Body of every worker thread. It turns the job's outcome into a bool, hands it to the
        /// caller, and then tells the owning list that the slot is free.
        /// </summary>
        private void DoTheJobAndSignalItIsFinished(ActionThread actThread, ActionConfig config, Action<bool> cbFinished)
        {
            bool jobOK = false;

            try
            {
                jobOK = DoTheJob(config);
            }
            catch (Exception e)
            {
                m_Log.Error(config.GetType().FullName,e);

                m_Log.Error(string.Format("ActionConfig={0}" , config),e);
            }
            finally
            {
                // The callback runs first, so it receives the result while the entry is still in
                // the list. Only afterwards is the entry removed and the next action scheduled.
                cbFinished.Invoke(jobOK);
                // This reads the state of the current thread from inside itself, so it shows a
                // running state, never Stopped.
                m_Log.InfoFormat(CultureInfo.InvariantCulture,"STOP of Thread:{0}, Status:{1}, jobOK:{2}, ActionConfig:{3}"
                                                                , actThread.ActThread.ManagedThreadId
                                                                , actThread.ActThread.ThreadState.ToString()
                                                                ,jobOK.ToString()
                                                                ,config.Id);

                // Raised last, on this worker thread. OnThreadExecuted removes the entry and
                // signals the manager thread to schedule the next action.
                actThread.NotifyThreadExecuted();
            }

        }
        #endregion

        #endregion

    }

    /// <summary>
    /// Pairs one ActionConfig with the thread that will run it, plus a Started flag. That flag
    /// keeps the thread from being started twice when several update passes select it.
    /// </summary>
    public class ActionThread
    {

        /// <summary>
        /// Combines the thread name and managed id, for example "05.ThreadTreatment.FooConfig,12".
        /// Both accessors dereference m_actThread, so ActThread must be assigned first.
        /// </summary>
        public string Name
        {
            get
            {
                return string.Format("{0},{1}", m_actThread.Name, m_actThread.ManagedThreadId);
            }
            set { m_actThread.Name = value; }
        }

        public Thread ActThread
        {

            get { return this.m_actThread; }
            set { this.m_actThread = value; }
        }

        private Thread m_actThread;

        private object thisLock = new object();

        private ILog m_Log = LogManager.GetLogger(typeof(ActionThread));


        /// <summary>
        /// Set once, under thisLock, by Start. Together with the Unstarted flag it tells apart
        /// queued entries and started entries in parallel mode.
        /// </summary>
        public bool Started = false;



        /// <summary>
        /// Serves as the key for the duplicate check in StartNew (Equals) and for the lookup in
        /// StopThread (ToString comparison).
        /// </summary>
        public ActionConfig ActionCfg;

        public ActionThread(ActionConfig action)
        {
            ActionCfg = action;
        }

        /// <summary>
        /// Only the first call starts the thread; later calls only log. Update passes can run on
        /// the manager thread and on a caller thread at once, so the lock makes the check and the
        /// set of Started atomic.
        /// </summary>
        public void Start()
        {
            lock (thisLock)
            {
                if (!Started)
                {
                    Started = true;

                    // Started is already true at this point, so an entry without a thread stays
                    // marked started and is never started later.
                    if (m_actThread != null)
                    {
                        m_Log.InfoFormat(CultureInfo.InvariantCulture, "Start of Thread::ManagedThreadId={0}::Name={1}::Status={2}"

                                                                , ActThread.ManagedThreadId
                                                                , ActThread.Name
                                                                , ActThread.ThreadState.ToString());
                        try
                        {

                            m_actThread.Start();
                        }
                        catch (Exception e)
                        {
                            // Rethrown to UpdateThreadList, which logs it. Started stays true, so
                            // the entry is not retried.
                            throw e;
                        }

                    }
                }
                else
                {
                    m_Log.InfoFormat(CultureInfo.InvariantCulture, "Try to start a thread already started::ManagedThreadId={0}::Name={1}::Status={2}",
                                                              ActThread.ManagedThreadId,
                                                              ActThread.Name,
                                                              ActThread.ThreadState.ToString());
                }
            }
        }

        // Notify that is thread is executed
        public void NotifyThreadExecuted()
        {
            // Notify the ActionThreadLst that the thread has been executed
            if (ThreadExecuted != null)
                ThreadExecuted(this, null);
        }
        #region Event management of End of Thread

        /// <summary>
        /// Raised by NotifyThreadExecuted with this entry as sender and null args. StartNew
        /// subscribes the owning list's OnThreadExecuted to it.
        /// </summary>
        public event EventHandler ThreadExecuted;


        #endregion


    }


    /// <summary>
    /// Queue of ActionThreads for one ActionCode. Every change goes through the ReaderWriterLock,
    /// and each update pass removes stopped threads and starts the entries allowed to run.
    /// </summary>
    public class ActionThreadList
    {
        #region lock management

        private object _thisLock = new object();

        #endregion
        #region Count management


        private int m_nbRunningParallelizedThread = 0;
        #endregion

        #region Constructor

        public ActionThreadList()
        {
            m_StopEvt = new ManualResetEvent(false);
            m_UpdateEvt = new AutoResetEvent(false);
            m_actionThreads = new List<ActionThread>();
            // ThreadTreatment runs on this thread. It is a background thread, so it does not keep
            // the process alive while it waits for m_StopEvt or an update.
            actionThreadManager = new Thread(ThreadTreatment);
            actionThreadManager.IsBackground = true;


            actionThreadManager.Start();
        }

        /// <summary>
        /// Sets only the parallel flag. It does not create the list, the events or the manager
        /// thread that the parameterless constructor sets up.
        /// </summary>
        public ActionThreadList(bool canParallelized)
        {
            m_canParallelized = canParallelized;
        }
        #endregion

        #region thread management

        /// <summary>
        /// Timeout in milliseconds (one minute) for every reader and writer lock taken here. When
        /// it expires, the operation logs an error and is skipped.
        /// </summary>
        protected const Int32 MAX_WAIT_MUTEX = 60000;
        private bool m_canParallelized = false;


        #endregion

        #region attribut

        /// <summary>
        /// Guards m_actionThreads. ReaderWriterLock lets a thread that holds the writer lock also
        /// take the reader lock, which DuplicateActionThreadList relies on.
        /// </summary>
        private ReaderWriterLock rwl = new System.Threading.ReaderWriterLock();


        private ILog m_Log = LogManager.GetLogger(typeof(ActionThreadList));
        private ILog _loggerSchedulerEngine = LogManager.GetLogger("SchedulerEngine");


        /// <summary>
        /// Entries are kept in insertion order, so sequential mode starts queued actions first in,
        /// first out.
        /// </summary>
        private List<ActionThread> m_actionThreads;

        private int m_maxNbOfParallelizedthread;

        private Thread actionThreadManager;

        /// <summary>
        /// Signaling index 0 of the WaitAny array ends the ThreadTreatment loop.
        /// </summary>
        private ManualResetEvent m_StopEvt;
        /// <summary>
        /// Auto-reset: several Set calls made before the manager wakes collapse into one pass. That
        /// is enough, because each pass looks at the whole list.
        /// </summary>
        private AutoResetEvent m_UpdateEvt;


        #endregion


        #region Properties

        /// <summary>
        /// Returns false when the lock could not be taken in time. Callers must call
        /// ReleaseReaderLock only after a true result.
        /// </summary>
        public bool AcquireReaderLock()
        {
            bool success = true;

            try
            {
                // ReaderWriterLock reports a timeout by throwing ApplicationException, which is
                // caught below and turned into false.
                rwl.AcquireReaderLock(MAX_WAIT_MUTEX);
            }
            catch (ApplicationException)
            {
                success = false; // Just added it for completeness. 
            }


            return success;
        }

        public void ReleaseReaderLock()
        {
            rwl.ReleaseReaderLock();
        }

        /// <summary>
        /// Same timeout handling as AcquireReaderLock, but exclusive: it waits for every reader and
        /// for any other writer.
        /// </summary>
        protected bool AcquireWriterLock()
        {
            bool success = true;
            try
            {
                rwl.AcquireWriterLock(MAX_WAIT_MUTEX);
            }
            catch (ApplicationException)
            {
                success = false; // Just added it for completeness. 
            }

            return success;
        }

        protected void ReleaseWriterLock()
        {
            rwl.ReleaseWriterLock();
        }



        /// <summary>
        /// AsReadOnly wraps the live list instead of copying it, so later adds and removes show
        /// through the returned view. Returns null when the lock times out.
        /// </summary>
        public ReadOnlyCollection<ActionThread> ActionThreads
        {
            get
            {
                ReadOnlyCollection<ActionThread> rdActionThreads = null;
                if (AcquireReaderLock())
                {
                    try
                    {
                        if (m_actionThreads != null)
                        {
                            // Do this instead of m_actionThreads in order to avoid much change in your code!
                            // And to return the immutable list.

                            rdActionThreads = m_actionThreads.AsReadOnly();
                        }
                    }
                    catch (Exception ex)
                    {

                        _loggerSchedulerEngine.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to get the ActionThreads.AsReadOnly. {0}", ex.ToString());
                    }
                    finally { ReleaseReaderLock(); }
                }
                else
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to get the threaded action list. Problem to get the mutex");
                    _loggerSchedulerEngine.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to get the threaded action list. Problem to get the mutex");
                }
                return rdActionThreads;
            }
        }


       /// <summary>
       /// Read again on every update pass, so a change takes effect at the next pass.
       /// </summary>
       public bool CanParallelized
        {
            get { return m_canParallelized; }
            set { m_canParallelized = value; }
        }
        #endregion


        /// <summary>
        /// DuplicateActionThreadList should be call before any change on the object (add to the list of ActionThreadLst)
        /// to be sure that no side effet occur.
        /// </summary>
        /// <returns></returns>
        public List<ActionThread> DuplicateActionThreadList()
        {
            List<ActionThread> actionThreads = null;

            if (AcquireWriterLock())
            {
                try
                {
                    _loggerSchedulerEngine.DebugFormat("DuplicateActionThreadList");
                    // Holding the writer lock while copying ensures no add or remove can change
                    // the list in the middle of the copy. The nested reader lock taken by
                    // ActionThreads is allowed for the thread that holds the writer lock.
                    actionThreads = new List<ActionThread>(ActionThreads); ;
                }
                catch (Exception ex)
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to duplicate the threaded action List, Exception: {0}", ex.Message);
                    _loggerSchedulerEngine.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to duplicate the threaded action List, Exception: {0}", ex.Message);
                }
                finally
                {
                    ReleaseWriterLock();
                }
            }
            else
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to duplicate the threaded action List. Problem to get the mutex");
                _loggerSchedulerEngine.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to duplicate the threaded action List. Problem to get the mutex");

            }

            return actionThreads;
        }

        public void AddActionThread(ActionThread actionThread)
        {
            if (AcquireWriterLock())
            {
                try
                {
                    m_actionThreads.Add(actionThread);
                    _loggerSchedulerEngine.DebugFormat(" => UpdateThreadList. Action:{0} has been added in the list of thread to execute. ", actionThread.Name);
                    // Signaled while the writer lock is still held. The manager thread wakes, but
                    // then waits for the lock before its pass can read the list.
                    m_UpdateEvt.Set();

                }
                catch (Exception ex)
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to add the threaded action, Exception: {0}", ex.Message);
                    _loggerSchedulerEngine.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to add the threaded action, Exception: {0}", ex.Message);
                }
                finally
                {
                    ReleaseWriterLock();

                }
            }
            else
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to add the threaded action. Problem to get the mutex");
                _loggerSchedulerEngine.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to add the threaded action. Problem to get the mutex");

            }
            if (actionThread != null)
            {
                _loggerSchedulerEngine.DebugFormat("End. actionThread Name:{0}  => UpdateThreadList", actionThread.Name);

            }
            // Runs after the writer lock has been released, because UpdateThreadList first takes
            // the writer lock again in RemoveAllFinishedThread.
            UpdateThreadList();
        }

        /// <summary>
        /// Loop of the manager thread. It blocks until an event is signaled and runs an update pass
        /// for each update signal, until the stop event is signaled.
        /// </summary>
        public void ThreadTreatment()
        {
            TimeSpan spanWaitingMax = TimeSpan.FromMilliseconds(-1);  // = infini
            WaitHandle[] evts = new WaitHandle[2];

            int evtSignaled;
            Thread.CurrentThread.Name = string.Format("{0:00}.ThreadTreatment", Thread.CurrentThread.ManagedThreadId);
            try
            {
                evts[0] = m_StopEvt;
                evts[1] = m_UpdateEvt;

                // WaitAny returns the index of the signaled handle: 0 (stop) ends the loop, and 1
                // (update) triggers a pass.
                while ((evtSignaled = WaitHandle.WaitAny(evts, spanWaitingMax)) != 0)
                {
                    if (evtSignaled == 1)
                    {
                        _loggerSchedulerEngine.DebugFormat("New update event retrieve => UpdateThreadList");
                        UpdateThreadList();

                    }

                }
            }

            catch (Exception ex)
            {

                // An exception ends the loop, so the manager thread stops serving the update
                // event. After that, passes only run through the direct call in AddActionThread.
                m_Log.Error(ex);
                _loggerSchedulerEngine.Error(ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread that just finished its job, through
        /// ActionThread.NotifyThreadExecuted.
        /// </summary>
        public void OnThreadExecuted(object sender, EventArgs e)
        {
            ActionThread actionThread = sender as ActionThread;
            bool isLstUpdated = false;

            _loggerSchedulerEngine.DebugFormat(CultureInfo.InvariantCulture, "Begin OnThreadExecuted");
            // Removing a newly created delegate works because delegates compare equal when their
            // target and method match.
            actionThread.ThreadExecuted -= new EventHandler(OnThreadExecuted);
            // The entry is removed by reference because the calling thread is still alive here.
            // RemoveAllFinishedThread's Stopped test would not match it yet, and sequential mode
            // would still see it as alive.
            isLstUpdated = RemoveThreadFromList(actionThread);

            _loggerSchedulerEngine.DebugFormat(CultureInfo.InvariantCulture, " => UpdateThreadList. RemoveResult={0}", isLstUpdated);

            // The next scheduling decision is left to the manager thread rather than made on this
            // finishing worker thread.
            m_UpdateEvt.Set();
        }

        public void StopThread(ActionConfig action)
        {
            if (action == null)
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to StopThread with null ActionConfig.");
                _loggerSchedulerEngine.ErrorFormat("Impossible to StopThread with null ActionConfig.");
                return;
            }

            m_Log.DebugFormat(CultureInfo.InvariantCulture, "StopThread on ActionConfig::{0}", action.ToString());
                                        
            // Matching compares ToString results, not Equals, so two configs with the same text
            // are treated as the same action.
            ActionThread actionThread = GetActionThread(action);

            if (actionThread == null)
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to find an threaded action::ActionType={0}::ID={1}",
                                                                   action.ActionType, action.Id);
                _loggerSchedulerEngine.ErrorFormat("Impossible to find an threaded action::ActionType={0}::ID={1}",
                    action.ActionType, action.Id);
                return;
            }


            // Returns early only when the state equals exactly Running. Combined values such as
            // Background or WaitSleepJoin, and Unstarted, go on to removal.
            if (actionThread.ActThread.ThreadState == ThreadState.Running
                    && actionThread.ActThread.ThreadState != ThreadState.WaitSleepJoin
                    && actionThread.ActThread.ThreadState != ThreadState.Background)
            {

                m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to stop this action because the thread state is::{2}, action::ActionType={0}::ID={1}",
                                                                   action.ActionType, action.Id,
                                                                   actionThread.ActThread.ThreadState.ToString());
                return;                
            }


            // Only the list entry is dropped; a live thread keeps running. When it finishes, its
            // own RemoveThreadFromList call then returns false.
            RemoveThreadFromList(actionThread);
            _loggerSchedulerEngine.DebugFormat(" => UpdateThreadList. Action:{0} has been stopped and removed from the list of thread to execute.", action.ToString());
            m_UpdateEvt.Set();
            
        }

        /// <summary>
        /// Forces an update pass on the manager thread without changing the list.
        /// </summary>
        public void RefreshThreadList()
        {
            m_UpdateEvt.Set();
        }

        private void RemoveAllFinishedThread()
        {
            if (AcquireWriterLock())
            {
                try
                {
                    TraceThreadList(string.Format("RemoveAllFinishedThread. ", Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId));
                    // Drops entries whose thread has ended but that were not yet removed by
                    // OnThreadExecuted.
                    m_actionThreads.RemoveAll(t => t.ActThread.ThreadState == ThreadState.Stopped);


                }
                catch (Exception ex)
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to add the threaded action, Exception: {0}", ex.Message);
                    _loggerSchedulerEngine.ErrorFormat("Impossible to add the threaded action, Exception: {0}", ex.Message);
                }
                finally
                {
                    ReleaseWriterLock();
                }
            }
            else
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to Remove finished threaded action. Problem to get the mutex");
                _loggerSchedulerEngine.ErrorFormat("Impossible to Remove finished threaded action. Problem to get the mutex");

            }
        }

        /// <summary>
        /// Builds the trace only when debug logging is enabled. It reads m_actionThreads without
        /// taking rwl itself, so each caller already holds the reader or the writer lock.
        /// </summary>
        private void TraceThreadList(string prefixToAddInTrace)
        {
            if (_loggerSchedulerEngine.IsDebugEnabled)
            {
                lock (this)
                {
                    string strTraceFinal = string.Empty;

                    strTraceFinal = String.Format("{0}. Actual thread list: (CanBeParallelized= {1}) \n -->",
                        prefixToAddInTrace, CanParallelized);
                    foreach (ActionThread actionThread in m_actionThreads)
                    {
                        strTraceFinal += String.Format("\t \t \t \t \t \t \t \t \t \t \t {2}. Thread {0}, actual Status: {1}, ActionConfig: {3} \n -->",
                            actionThread.Name, actionThread.ActThread.ThreadState.ToString(), prefixToAddInTrace, actionThread.ActionCfg.ToString());

                    }
                    strTraceFinal += String.Format("\t \t \t \t \t \t \t \t \t \t \t {0}. Actual thread list end.",
                        prefixToAddInTrace);

                    _loggerSchedulerEngine.DebugFormat(strTraceFinal);


                }
            }
        }

        /// <summary>
        /// Traces any given list rather than the member list. Any exception raised while building
        /// the trace is logged instead of thrown, and a null list is traced as empty.
        /// </summary>
        private void TraceThreadList(string prefixToAddInTrace, IList<ActionThread> actionThreadList)
        {


            if (_loggerSchedulerEngine.IsDebugEnabled)
            {
                try
                {

                    lock (this)
                    {
                        string strTraceFinal = string.Empty;
                        if (actionThreadList != null)
                        {
                            strTraceFinal = String.Format("{0}. Actual thread list: (CanBeParallelized= {1}) \n -->",
                         prefixToAddInTrace, CanParallelized);
                            foreach (ActionThread actionThread in actionThreadList)
                            {
                                strTraceFinal += String.Format("\t \t \t \t \t \t \t \t \t \t \t {2}. Thread {0}, actual Status: {1}, ActionConfig: {3} \n -->",
                                    actionThread.Name, actionThread.ActThread.ThreadState.ToString(), prefixToAddInTrace, actionThread.ActionCfg.ToString());

                            }
                            strTraceFinal += String.Format("\t \t \t \t \t \t \t \t \t \t \t {0}. Actual thread list end. \n",
                                prefixToAddInTrace);
                        }
                        else
                        {
                            strTraceFinal = String.Format("{0}. Actual thread list: (CanBeParallelized= {1}) Is empty!",
                                    prefixToAddInTrace, CanParallelized);

                        }
                        _loggerSchedulerEngine.DebugFormat(strTraceFinal);


                    }
                }
                catch (Exception e)
                {

                    _loggerSchedulerEngine.ErrorFormat("{0}. TraceThreadList Exception:{1}"
                       , prefixToAddInTrace,e.ToString());
                }
            }
        }

        
        /// <summary>
        /// Returns true only when the lock was taken and the entry was present. A missing entry, a
        /// lock timeout or an exception all give false.
        /// </summary>
        private bool RemoveThreadFromList(ActionThread actionThread)
        {
            bool success = false;
            if (AcquireWriterLock())
            {
                try
                {

                    success = m_actionThreads.Remove(actionThread);
                }
                catch (Exception ex)
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to add the threaded action, Exception: {0}", ex.Message);
                    _loggerSchedulerEngine.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to add the threaded action, Exception: {0}", ex.Message);
                }
                finally
                {
                    ReleaseWriterLock();
                }
            }
            else
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to Remove threaded action. Problem to get the mutex");
                _loggerSchedulerEngine.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to Remove threaded action. Problem to get the mutex");

            }
            
            return success;
        }



        /// <summary>
        /// Returns the first entry whose config text matches, or null when there is none or the
        /// lock times out. An exception propagates after the lock is released.
        /// </summary>
        private ActionThread GetActionThread(ActionConfig actionConfig)
        {

            ActionThread actionThread = null;

            if (AcquireReaderLock())
            {
                try
                {

                    actionThread = m_actionThreads.FirstOrDefault<ActionThread>(at => at.ActionCfg.ToString() == actionConfig.ToString());
                }
                finally
                {
                    ReleaseReaderLock();
                }
            }
            else
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to get the threaded action. Problem to get the mutex");
                _loggerSchedulerEngine.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to get the threaded action. Problem to get the mutex");

            }

            return actionThread;
        }

        /// <summary>
        /// One scheduling pass: remove stopped entries, then start what the current mode allows. It
        /// can run on the manager thread and on a caller thread at the same time, which
        /// ActionThread.Start tolerates.
        /// </summary>
        private void UpdateThreadList()
        {

            // This takes the writer lock, so it must run before the reader lock below. A
            // ReaderWriterLock thread that holds only a reader lock cannot acquire the writer lock
            // by waiting.
            RemoveAllFinishedThread();

            if (AcquireReaderLock())
            {

                try
                {

                    TraceThreadList(string.Format("UpdateThreadList. "));
                    _loggerSchedulerEngine.DebugFormat("Threaded action waited for execution::Count={0}", m_actionThreads.Count());
                    #region Parallel Execution Activated

                    if (CanParallelized)
                    {


                        #region Une fonction qui nous renvoit unstarted

                        // ThreadState is a flag set, and these threads are background threads, so
                        // a queued one reports Unstarted|Background (8|4 = 12). The mask test
                        // gives 12 & 8 == 8, where an equality test would fail.
                        Func<ActionThread, bool> Unstarted = delegate(ActionThread actionThread)
                        { return (actionThread.ActThread.ThreadState & ThreadState.Unstarted) == ThreadState.Unstarted && actionThread.Started == false; };

                        #endregion

                        #region Determiner ce qui s'execute deja

                        #region Les actions en cours d'execution
                        // An entry counts as in progress as soon as either test fails, including
                        // one that is marked Started but whose thread has not yet left Unstarted.
                        IList<ActionThread> actionThreadsInProgress = m_actionThreads.Where(item => !Unstarted(item)).ToList();
                        TraceThreadList(string.Format("UpdateThreadList ActionsInProgress. "), actionThreadsInProgress);


                        #endregion

                        #region Transformation en action config des actions en cours d'execution

                        IList<ActionConfig> actionsConfigInProgress = actionThreadsInProgress.Select(item => item.ActionCfg).ToList();

                        #endregion

                        #endregion

                        #region Determiner ce qui va potentiellement s'executer

                        #region Les actions en attente

                        IList<ActionThread> actionThreadsToExecute = m_actionThreads.Where(item => Unstarted(item)).ToList();
                        TraceThreadList(string.Format("UpdateThreadList ActionsPotentialyToExecute. "), actionThreadsToExecute);

                        #endregion

                        #region Transformation en action config des actions potentiellement à executer

                        IList<ActionConfig> actionsConfigToExecute = actionThreadsToExecute.Select(item => item.ActionCfg).ToList();

                        #endregion

                        #endregion

                        #region Determiner les actions à démarrer


                        // CanRunParallel is evaluated for every entry, including those already
                        // running. Start ignores the ones already started and only logs them.
                        var actionsToExecute = m_actionThreads.Where(actionThread => actionThread.ActionCfg.CanRunParallel(actionsConfigInProgress,
                                                                                                                            actionsConfigToExecute)).ToList();


                        TraceThreadList(string.Format("UpdateThreadList ActionsToExecute. "), actionsToExecute);
                        #endregion

                        #region Démarrer ces actions


                        foreach (ActionThread actionThread in actionsToExecute)
                        {
                            actionThread.Start();

                        }
                        #endregion

                    }

                    #endregion
                    #region Sequential Execution

                    else
                    {

                        // In sequential mode only one action runs at a time. Nothing new starts
                        // while any entry's thread is alive, whatever its combined state flags.
                        var runningOrWait = m_actionThreads.FirstOrDefault(at => { return at.ActThread.IsAlive; });

                        // if there is no action already
                        if (runningOrWait == null)
                        {
                            // Uses the same mask test as the parallel branch, because a queued
                            // background thread reports Unstarted combined with Background.
                            var threadToStart = m_actionThreads.FirstOrDefault<ActionThread>(at => (at.ActThread.ThreadState & ThreadState.Unstarted) == ThreadState.Unstarted);

                            if (threadToStart != null)
                            {
                                _loggerSchedulerEngine.DebugFormat("No action is running. => start a new action in the actionThreads");
                                threadToStart.Start();
                            }
                            else
                            {
                                _loggerSchedulerEngine.DebugFormat("No action is running but there is no other action to execute in the actionThreadList");
                            }

                        }
                        else
                        {
                            _loggerSchedulerEngine.DebugFormat("No action to start for the moment because action {0} is in running, WaitSleepJoin or Background  state", runningOrWait.Name);
                        }

                    }
                    #endregion

                }
                catch (Exception ex)
                {
                    // The exception is logged, and the finally block still releases the reader
                    // lock, so the next pass can proceed.
                    m_Log.Error(ex);
                    _loggerSchedulerEngine.Error(ex);
                }
                finally
                {
                    m_Log.DebugFormat(CultureInfo.InvariantCulture, "Threaded action waited for execution::Count={0}", m_actionThreads.Count());
                    _loggerSchedulerEngine.DebugFormat("Threaded action waited for execution::Count={0}", m_actionThreads.Count());
                    TraceThreadList(string.Format("UpdateThreadList End. "));
                    ReleaseReaderLock();
                }


            }
            else
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to get the threaded action list. Problem to get the mutex");
                _loggerSchedulerEngine.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to get the threaded action list. Problem to get the mutex");

            }
        }

  }

   /// <summary>
   /// Equality for triggers based only on CyclicFreqTrigger.Frequency. Both arguments must be
   /// non-null CyclicFreqTrigger instances; otherwise the cast or the member access throws.
   /// </summary>
   class CyclicFreqTriggerEqualityComparer : IEqualityComparer<Trigger>
        {
            public bool Equals(Trigger x, Trigger y)
            {
                if (((CyclicFreqTrigger)x).Frequency == ((CyclicFreqTrigger)y).Frequency)
                {
                    return true;
                }
                else
                    return false;
            }

            public int GetHashCode(Trigger obj)
            {

                // Hashing Frequency alone keeps the hash consistent with Equals: triggers with the
                // same frequency always get the same hash.
                return ((CyclicFreqTrigger)obj).Frequency.GetHashCode();

            }
        }
}
