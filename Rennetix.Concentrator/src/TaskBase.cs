using Rennetix.Concentrator.SingDevices;
using Rennetix.Device;
using Rennetix.Modules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Rennetix.Concentrator
{
    /// <summary>
    /// Main comounent dedicated to interract between device by realtime or periodic pooling
    /// The behaviors base on * Start / Stop * standar and supported by the Thread.__Join__ call !
    /// </summary>
    public abstract class TaskBase : IModule
    {
        #region fields

        /// <summary>
        /// Milliseconds StopThread waits for a thread to end before aborting it (10 s).
        /// </summary>
        protected static readonly int MAX_WAIT_STOP = 10000;

        /// <summary>
        /// logger namespace
        /// </summary>
        private log4net.ILog m_Log = log4net.LogManager.GetLogger(typeof(TaskBase));

        #endregion fields

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskBase"/> class.
        /// </summary>
        protected TaskBase()
        {
        }

        /// <summary>
        /// Gets or sets ListThread
        /// Thread templating for parallele task
        /// </summary>
        protected List<Thread> m_ThreadList = new List<Thread>();

        #endregion

        /// <summary>
        /// Gets or sets StopList
        /// Stop Thread by an event __ManualResetEvent__
        /// </summary>
        protected Dictionary<string, ManualResetEvent> m_StopList = new Dictionary<string, ManualResetEvent>();

        /// <summary>
        /// define module name
        /// </summary>
        /// <value>The name of the module.</value>
        public virtual string ModuleName
        {
            get { return this.GetType().Name; }
        }

        #region Start/Stop/Manage parallel thread

        /// <summary>
        /// Multi device thread start (based on a kind of group key behavior)
        /// Launch multiple Thread behavoir based on a grouping key of driver/protocol serial on the same COM /  Or same IP
        /// Cette methode permet de démarrer les threads corréspondant
        /// aux différents drivers présents dans la config.
        /// Pour chaque thread démarré, la methode TaskThread est appelée
        /// </summary>
        public virtual void Launch()
        {
            // Launches one thread per distinct driver group key, so devices sharing a COM port or
            // IP:port share one thread and never access the link concurrently.
            var deviceList = SingDevices.SingDevices.Instance.Devices;

            // Lock is released in finally even if starting a thread throws; if the lock cannot be
            // taken nothing is launched and only an error is logged.
            if (SingDevices.SingDevices.Instance.WaitAndLock())
            {
                try
                {
                    foreach (var driver in
                        deviceList.Select(d => d.DriverGroupByKey).Distinct())
                    {
                        this.LaunchNewThread(driver.ToString());
                    }
                }
                finally
                {
                    SingDevices.SingDevices.Instance.ReleaseLock();
                }
            }
            else
            {
                m_Log.ErrorFormat("Impossible to WaitAndLock in the TaskBase.Launch()");
            }
        }

        /// <summary>
        /// Launching specific device by name [After Setting Webservice call for updating only a specific device]
        /// </summary>
        /// <param name="s_device_name">device name to launch (already persist in the dBase)</param>
        public virtual void Launch(string s_device_name)
        {
            var deviceList = SingDevices.SingDevices.Instance.Devices;

            Thread sTask = null;
            BaseDevice dev = null;

            if (SingDevices.SingDevices.Instance.WaitAndLock())
            {
                try
                {
                    dev = deviceList.FirstOrDefault(d => d.Name == s_device_name);

                    // Matches both thread name forms that LaunchNewThread can produce. An unknown
                    // device name leaves dev null and throws here, which is logged and rethrown.
                    sTask = m_ThreadList.FirstOrDefault(d => d.Name == dev.DriverGroupByKey.ToString() || d.Name == string.Format("{0}-{1}", ModuleName, dev.DriverGroupByKey.ToString()));
                    // not exists
                    if (sTask == null)
                    {
                        // A thread already serving this link is reused, so adding a second device
                        // on the same link starts nothing.
                        LaunchNewThread(dev.DriverGroupByKey.ToString());
                    }
                }
                catch (Exception ex)
                {
                    if (m_ThreadList != null)
                    {
                        foreach (var t in m_ThreadList)
                        {
                            m_Log.ErrorFormat("m_ThreadList, List of existing Task => name:{0}, detail info: {1}", t.Name, t.ToString());
                        }
                    }
                    if (dev != null && dev.DriverGroupByKey != null)
                    {
                        m_Log.ErrorFormat("Device.DriverGroupByKey: {0}", dev.DriverGroupByKey);
                    }
                    if (m_StopList != null)
                    {
                        foreach (var t in m_StopList)
                        {
                            m_Log.ErrorFormat("m_StopList List of stop task info => name:{0}, detail info: {1}", t.Key.ToString(), t.ToString());
                        }
                    }
                    // Rethrowing with throw ex resets the stack trace to this line.
                    throw ex;
                }
                finally
                {
                    SingDevices.SingDevices.Instance.ReleaseLock();
                }
            }
            else
            {
                m_Log.ErrorFormat("Impossible to WaitAndLock in the TaskBase.Launch()");
            }
        }

        /// <summary>
        /// Launch multiple Thread behavoir based on a grouping key of driver/protocol serial on the same COM /  Or same IP
        /// Cette methode permet de démarrer les threads corréspondant
        /// aux différents drivers présents dans la config.
        /// Pour chaque thread démarré, la methode TaskThread est appelée
        /// </summary>
        /// <param name="groupByKey">
        /// kvp: DriverInfo + ProtocolInfo
        /// ip port => ip:port
        /// 
        /// Ex dico adress driver COM / ProtcolAbstract path InstancePhysicalDevice :
        /// COM7.Ixvetia.Driver.SerialPortImpl
        /// </param>
        protected virtual void LaunchNewThread(string groupByKey)
        {
            Thread driverThread = null;

            driverThread = new Thread(TaskThread);
            // The thread name must follow the same rule as StopThread and Launch(string) use, or
            // lookups by name fail.
            if (ModuleName.Length == 0)
            {
                driverThread.Name = string.Format("{0}", groupByKey.ToString());
            }
            else
            {
                driverThread.Name = string.Format("{0}-{1}", ModuleName, groupByKey.ToString());
            }

            m_ThreadList.Add(driverThread);
            // The stop event is keyed by the bare group key while the thread is looked up by name;
            // a key already present makes Add throw after the thread was added to the list but
            // before it starts.
            m_StopList.Add(groupByKey, new ManualResetEvent(false));
            driverThread.Start(groupByKey);
        }

        /// <summary>
        /// Stop a specific device (and its thread) by the device name (Api usage from .Net webService)
        /// </summary>
        /// <param name="s_device_name">name of the device to stop</param>
        public virtual void Stop(string s_device_name)
        {
            if (SingDevices.SingDevices.Instance.WaitAndLock())
            {
                try
                {
                    var deviceList = SingDevices.SingDevices.Instance.Devices;

                    var device = SingDevices.SingDevices.Instance.GetDeviceByName(s_device_name);

                    // kvp: DriverInfo + ProtocolInfo
                    if (device != null)
                    {
                        // The thread is stopped only when no other device shares the link;
                        // otherwise the remaining devices keep running on it.
                        var linkDevice = deviceList?.Where(d => d.DriverGroupByKey.ToString() == device.DriverGroupByKey.ToString() &&
                                                                d.Name != s_device_name);

                        if (linkDevice == null || !linkDevice.Any())
                        {
                            this.StopThread(device.DriverGroupByKey.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_Log.ErrorFormat("Impossible to Stop correctly: " + ex.ToString());
                }
                finally
                {
                    SingDevices.SingDevices.Instance.ReleaseLock();
                }
            }
            else
            {
                m_Log.ErrorFormat("Impossible to WaitAndLock in the TaskBase.Launch()");
            }
        }

        /// <summary>
        /// Stop a specific thread (and it's associated devices) by the link key (Driver / Protocol)
        /// </summary>
        /// <param name="DriverGroupByKey"></param>
        public virtual void StopThread(string DriverGroupByKey)
        {
            string threadName = DriverGroupByKey;

            // Rebuilds the thread name exactly as LaunchNewThread did so the lookup matches.
            if (!String.IsNullOrEmpty(ModuleName))
            {
                threadName = string.Format("{0}-{1}", ModuleName, DriverGroupByKey);
            }

            Thread thread = this.m_ThreadList.FirstOrDefault(d => d.Name == threadName);

            ManualResetEvent stop = m_StopList.FirstOrDefault(dico => string.Compare(dico.Key, DriverGroupByKey) == 0).Value;

            if (thread != null && stop != null)
            {
                // Signals the thread to end cooperatively, then waits up to MAX_WAIT_STOP and
                // aborts it if it has not ended.
                stop.Set();
                if (!thread.Join(MAX_WAIT_STOP))
                {
                    thread.Abort();
                }
                // Both entries are removed together so a later Launch for the same key can create
                // a fresh thread and event.
                this.m_ThreadList.Remove(thread);
                this.m_StopList.Remove(DriverGroupByKey);
            }
        }

        /// <summary>
        /// Join / Wait all thread ends;
        /// </summary>
        public virtual void Join()
        {
            // Waits without timeout and without signalling stop events; it returns only when every
            // thread has ended on its own.
            foreach (Thread driverThread in this.m_ThreadList)
            {
                driverThread.Join();
            }
        }

        #endregion Start/Stop/Manage parallel thread

        #region IModule impl

        /// <summary>
        /// before start
        /// </summary>
        public void BeforeStart()
        {
        }

        /// <summary>
        /// Launch Module threads
        /// </summary>
        public void AfterStart()
        {
            this.Launch();
        }

        /// <summary>
        /// Before stop
        /// </summary>
        public void BeforeStop()
        {
        }

        /// <summary>
        /// After stop job
        /// Join thread ends
        /// </summary>
        public void AfterStop()
        {
            this.Join();
        }
        #endregion

        #region ISingDevicesEvent impl

        /// <summary>
        ///  when device removed
        /// </summary>
        /// <param name="deviceName">name of the device</param>
        public virtual void OnDeviceRemoved(string deviceName)
        {
            Stop(deviceName);
        }

        /// <summary>
        /// when device added
        /// </summary>
        /// <param name="deviceName">name of the device</param>
        public virtual void OnDeviceAdded(string deviceName)
        {
            Launch(deviceName);
        }
        #endregion

        /// <summary>
        /// TaskThread (backgraund / async local) will infinitly read devices and map to registers
        /// </summary>
        /// <param name="groupByKey">driver group key of the thread</param>
        protected abstract void TaskThread(object groupByKey);
    }
}
