/*
 * Fronts the device layer as one process-wide object. Start loads the network and
 * device-definition files into SingDevices; Stop signals a shared stop event, then disconnects and
 * unloads every device under the device-list lock. Read and write calls resolve a device by name
 * and a service by name or numeric id, then check the service's access bits. They then either
 * queue the command on a pending device transaction or call the service or device directly, and a
 * failed read falls back to the cache manager. Most public methods return null, false or an empty
 * list until Start has set the started flag. The rest register clients on notifier modules, build
 * polling and DCS diagnostics, pass configuration requests to SingDevices, or list serial ports
 * and tag USB-attached ones found through SetupAPI.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

using log4net;

using Rennetix.Concentrator.SingDevices;
using Rennetix.Concentrator.Diagnostic;
using Rennetix.DCSDataAccessLayer;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.DCSDataAccessLayer.Model.Services;
using Rennetix.Device;
using Rennetix.Driver;
using Rennetix.Manager;
using Rennetix.Modules;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Diagnostic;

namespace Rennetix.Concentrator
{
    public class Concentrator
    {
        #region Statics members
        /// <summary>
        /// Created lazily by Instance and stays null until the first access.
        /// </summary>
        private static Concentrator m_Instance = null;
        /// <summary>
        /// The only way to obtain the object, since the constructor is private; the object is built
        /// on the first get and reused afterwards.
        /// </summary>
        public static Concentrator Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new Concentrator();
                }
                return m_Instance;
            }
        }
        #endregion Statics members

        #region Members

        /// <summary>
        /// Manual-reset event created unsignalled: Start resets it and Stop sets it, so every
        /// waiter on StopRequestedHandle is released together rather than one at a time.
        /// </summary>
        private ManualResetEvent m_evtStopThreads = new ManualResetEvent(false);

        ILog m_Log = LogManager.GetLogger(typeof(Concentrator));

        /// <summary>
        /// Gate for most public calls. It is set only after ParseTopologyFile returns, so a load
        /// that throws leaves the object stopped and Start can be called again.
        /// </summary>
        bool m_bStarted = false;
        #endregion Members

        #region Constructor
        private Concentrator()
        {
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// Start the DCS
        /// </summary>
        public void Start()
        {
            // A second Start while running does nothing, so the topology is not loaded twice.
            if (!m_bStarted)
            {
                ParseTopologyFile();

                //Start the DCS
                m_evtStopThreads.Reset();
                m_bStarted = true;
            }
        }
        /// <summary>
        /// Stop the DCS
        /// </summary>
        public void Stop()
        {
            // Stop on an object that is not started does nothing.
            if (m_bStarted)
            {
                // for all devices, stop
                m_evtStopThreads.Set();
                // The list reference is taken before the lock, but it is only walked once
                // WaitAndLock succeeds.
                IList<BaseDevice> devList = SingDevices.SingDevices.Instance.Devices;
                // If the lock cannot be obtained the devices stay connected, yet the started flag
                // is still cleared below, so later calls behave as stopped.
                if (SingDevices.SingDevices.Instance.WaitAndLock())
                {
                    try
                    {
                        foreach (BaseDevice d in devList)
                        {
                            // Each device is disconnected before its services are unloaded.
                            d.Disconnect();
                            d.UnloadServices(false);
                        }

                    }
                    finally
                    {
                        // Released in finally so an exception from one device's Disconnect or
                        // UnloadServices cannot leave the device list locked; the devices after it
                        // in the loop are then not processed.
                        SingDevices.SingDevices.Instance.ReleaseLock();
                    }
                }
                else
                {
                    m_Log.ErrorFormat($"Impossible to WaitAndLock in the concentrator.Stop()");
                }
                // The stop event stays set after a Stop. StopRequestedHandle stays signalled
                // until Start is called again.
                m_bStarted = false;
            }
        }

        /// <summary>
        /// Define if the DCS is really started. (All device have started and stated)
        /// </summary>
        public bool Started
        {
            // Reflects only the flag set by Start and cleared by Stop; no device state is checked
            // here.
            get { return m_bStarted; }
        }

        /// <summary>
        /// Wait handle for worker loops; Stop signals it as its first step, so waiters are released
        /// before any device is disconnected.
        /// </summary>
        public WaitHandle StopRequestedHandle
        {
            get { return m_evtStopThreads; }
        }

        /// <summary>
        /// Reads by service name with a cache fallback on failure; returns null when not started.
        /// </summary>
        public ICmdResult ReadService(string s_device_id, string serviceName, object param)
        {
            Stopwatch elapsed = Stopwatch.StartNew();
            CmdResult cmdResult = null;

            m_Log.DebugFormat($"Begin ReadServiceForced, device={s_device_id}::IService={serviceName}");

            if (m_bStarted)
            {
                BaseDevice device = SingDevices.SingDevices.Instance.GetDeviceByName(s_device_id);
                if (device != null)
                {
                    // Only the part after the last dot is used, e.g. 'Ns.Sub.IFoo' becomes 'IFoo';
                    // a name without dots is kept whole.
                    string[] array = serviceName.Split('.');

                    serviceName = array.LastOrDefault();

                    IService service = GetService(device, serviceName, param);

                    if (service != null)
                    {
                        cmdResult = InternalReadService(device, service, param) as CmdResult;

                        // InternalReadService returns null when a transaction is pending.
                        if (cmdResult != null && !cmdResult.Success)
                        {
                            // A failed result keeps its Success flag and error code and also
                            // carries the last cached value for this service and param. On the
                            // forced path InternalReadService has already done the same; this also
                            // covers the -6 result from its up-to-date path.
                            cmdResult.Value = SingManager.Instance.CacheMgr.ReadService(service.DeviceName, service.FinalServiceName, param);
                        }
                    }
                    else
                    {
                        // Error code -1 is used both for an unknown service and for an unknown
                        // device.
                        cmdResult = new CmdResult(s_device_id, serviceName, -1, string.Format("Unable to find the service '{0}' for device '{1}'", serviceName, device?.TypeName));
                        m_Log.Error(cmdResult.ErrorInfo);
                    }
                }
                else
                {
                    cmdResult = new CmdResult(s_device_id, serviceName, -1, string.Format("Unable to find the device '{0}'", s_device_id));
                }
            }
            // Written at Info on every call, including when not started, in which case every
            // result field prints empty.
            m_Log.Info($"ReadService::Device={s_device_id}::Service={serviceName}::Success={cmdResult?.Success}::ErrorCode={cmdResult?.ErrorCode}::Info={cmdResult?.ErrorInfo}::Elasped time={elapsed.ElapsedMilliseconds}::Value={cmdResult?.Value?.Value}");

            return cmdResult;
        }

        /// <summary>
        /// Same flow as the name-based read, but the service is resolved by numeric id through
        /// ServiceIdDictionary, and there is no extra cache fallback or Info log at this level.
        /// </summary>
        public ICmdResult ReadServiceById(string s_device_id, int service_id, object param)
        {
            CmdResult cmdResult = null;

            if (m_bStarted)
            {
                BaseDevice device = SingDevices.SingDevices.Instance.GetDeviceByName(s_device_id);
                if (device != null)
                {
                    IService service = GetService(device, service_id, param);

                    if (service != null)
                    {
                        cmdResult = InternalReadService(device, service, param) as CmdResult;
                    }
                    else
                    {
                        // The id is turned into text so the result still names what was asked for.
                        cmdResult = new CmdResult(s_device_id, service_id.ToString(), -1, string.Format("Unable to find the service '{0}' for device '{1}'", service_id, device?.TypeName));
                        m_Log.Error(cmdResult.ErrorInfo);
                    }
                }
                else
                {
                    cmdResult = new CmdResult(s_device_id, service_id.ToString(), -1, string.Format("Unable to find the device '{0}'", s_device_id));
                }
            }

            return cmdResult;
        }

        /// <summary>
        /// Shared by every ReadService overload; picks a live communication check, the cache, or a
        /// device read, in that order of precedence.
        /// </summary>
        private ICmdResult InternalReadService(BaseDevice device, IService service, object param)
        {
            m_Log.DebugFormat($"Begin InternalReadService, device={device.Name}::IService={service.FinalServiceName}");

            CmdResult cmdResult;
            // A param whose text equals the full name of IDiagPolling selects the communication
            // check. ReadService(string, Type) passes serviceType.FullName as param, so
            // ReadService(id, typeof(IDiagPolling)) lands here, since Type.ToString gives the same
            // full name for a non-generic type.
            if (param != null && param.ToString() == typeof(IDiagPolling).ToString())
            {
                CBasicAlarm alarm = new CBasicAlarm();
                alarm.AlarmID = "CheckCommunication";
                // Status is the inverse of the check. A device that answers gives false (no
                // alarm); one that does not answer, or a call made while stopped, gives true.
                alarm.Status = CheckCommunicationForced(service.DeviceName) ? false : true;
                alarm.LastUpdateDate = DateTime.Now;
                // Built as a success whatever the check gave; the outcome lives only in the
                // alarm's Status.
                cmdResult = new CmdResultOK(service.DeviceName, service.FinalServiceName, alarm);
            }
            else
            {
                // When the service reports its data current for this param, the device is not
                // contacted at all.
                if (service.IsUpToDateWithParam(param))
                {
                    var val = SingManager.Instance.CacheMgr.ReadService(service.DeviceName, service.FinalServiceName, param);
                    if (val?.Value != null)
                    {
                        cmdResult = new CmdResultOK(service.DeviceName, service.FinalServiceName, val);
                    }
                    else
                    {
                        // -6 marks a cache read with no usable value: either no entry, or an entry
                        // whose Value is null.
                        cmdResult = new CmdResult(service.DeviceName, service.FinalServiceName, -6, "The data read is Null or Reserved");
                    }
                }
                else
                {
                    // Stale data triggers a device read; InternalReadServiceForced forces it only
                    // when the device has no PollingTimeout.
                    cmdResult = InternalReadServiceForced(device, service, param) as CmdResult;

                    // InternalReadServiceForced yields null when the read was queued on a pending
                    // transaction, so only a real failed result gets the cached value.
                    if (cmdResult != null && !cmdResult.Success)
                    {
                        cmdResult.Value = SingManager.Instance.CacheMgr.ReadService(service.DeviceName, service.FinalServiceName, param);
                    }
                }
            }
            m_Log.DebugFormat($"End InternalReadService, device={device.Name}::IService={service.FinalServiceName}::Success={cmdResult?.Success}");

            return cmdResult;
        }

        /// <summary>
        /// Read service forced
        /// </summary>
        /// <param name="s_device_id">Device Id</param>
        /// <param name="s_service_id">Service Id</param>
        /// <returns></returns>
        public ICmdResult ReadServiceForced(string s_device_id, string s_service_id, object param = null)
        {
            ICmdResult cmdResult = null;

            m_Log.DebugFormat($"Begin ReadServiceForced2, device={s_device_id}::IService={s_service_id}");
            if (m_bStarted)
            {
                BaseDevice device = SingDevices.SingDevices.Instance.GetDeviceByName(s_device_id);
                if (device != null)
                {
                    IService service = GetService(device, s_service_id, param);

                    if (service != null)
                    {
                        // Always forced, so the up-to-date check and the cache of
                        // InternalReadService are skipped. A failure comes back without any cached
                        // value, and a queued read comes back as null.
                        cmdResult = InternalReadServiceForced(device, service, param, true);
                    }
                    else
                    {
                        cmdResult = new CmdResult(s_device_id, s_service_id, -1, string.Format("Unable to find the service '{0}' for device '{1}'", s_service_id, device?.TypeName));
                        m_Log.Error(cmdResult.ErrorInfo);
                    }
                }
                else
                {
                    cmdResult = new CmdResult(s_device_id, s_service_id, -1, string.Format("Unable to find the device '{0}'", s_device_id));
                }
            }
            return cmdResult;
        }

        /// <summary>
        /// Polling entry point: the read is always forced and sent with a null param.
        /// </summary>
        public ICmdResult ReadServicePolling(string s_device_id, string s_service_id)
        {
            ICmdResult cmdResult = null;

            if (m_bStarted)
            {
                IService service = GetService(s_device_id, s_service_id);
                // The device cannot be null when a service was found, because GetService only
                // returns a service through a device found under the same name.
                BaseDevice device = SingDevices.SingDevices.Instance.GetDeviceByName(s_device_id);

                if (service != null)
                {
                    cmdResult = ReadServiceForcedPolling(device, service);
                }
                else
                {
                    cmdResult = new CmdResult(s_device_id, s_service_id, -1, string.Format("Unable to find the service '{0}' for device '{1}'", s_service_id, s_device_id));
                }
            }
            return cmdResult;
        }

        /// <summary>
        /// Core of every read: an access check, then either queueing or a direct service read.
        /// Error codes are -5 for not readable, -7 when the service returned null and -1 when there
        /// is no service; an exception becomes a result built from it.
        /// </summary>
        private ICmdResult ReadServiceForced(BaseDevice device, IService service, object param, bool forceReadService)
        {
            ICmdResult cmdResult = null;

            if (service != null)
            {
                // Tests the read bit of the access mask; a service without it fails with -5 and
                // the device is not touched.
                if ((service.Cfg.Access & ServiceCfg.ACCESS_R) > 0)
                {
                    // While a transaction is open the read is only queued and cmdResult stays
                    // null, which the callers above check for.
                    if (device.PendingTransaction)
                    {
                        //Add the read service in pending transaction
                        device.AddTransaction(new TransCmdRead(service));
                    }
                    else
                    {
                        try
                        {
                            // The device name and the forceReadService flag are handed to the
                            // service's own read.
                            cmdResult = service.ReadServiceForced(service.DeviceName, param, forceReadService);
                            if (cmdResult == null)
                            {
                                cmdResult = new CmdResult(service.DeviceName, service.FinalServiceName, -7, "Error in read ReadServiceForced");
                            }
                            m_Log.DebugFormat($"ReadServiceForced::Result=[{cmdResult}]");
                        }
                        catch (Exception exc)
                        {
                            m_Log.Error("Error ReadServiceForced", exc);
                            // Exceptions are logged and turned into a failed result, so an error
                            // from the service read never escapes to the caller.
                            cmdResult = new CmdResult(service.DeviceName, service.FinalServiceName, exc);
                        }
                    }
                }
                else
                {
                    cmdResult = new CmdResult(service.DeviceName, service.FinalServiceName, -5, "This service is not readable");
                }
            }
            else
            {
                // '?' fills the device and service names because neither is known without a
                // service.
                cmdResult = new CmdResult("?", "?", -1, "Unknown Type Value");
            }
            return cmdResult;
        }

        /// <summary>
        /// Read Service without updating time cache
        /// </summary>
        /// <param name="device"></param>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        private ICmdResult InternalReadServiceForced(BaseDevice device, IService serviceType, object param, bool force = false)
        {
            ICmdResult cmdResult = null;
            m_Log.DebugFormat($"Begin InternalReadServiceForced, device={device.Name}::IService={serviceType.Name}");

            // force true always forces the read. With force false the flag still becomes true for
            // a device whose PollingTimeout has no value, e.g. a stale read from
            // InternalReadService on such a device is forced; with PollingTimeout set, false is
            // passed on.
            cmdResult = ReadServiceForced(device, serviceType, param, force || !device.PollingTimeout.HasValue);

            m_Log.DebugFormat($"End InternalReadServiceForced, device={device.Name}::IService={serviceType.Name}");

            return cmdResult;
        }

        /// <summary>
        /// Read Service in Polling Management context to decide to return cache or to read on device.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        private ICmdResult ReadServiceForcedPolling(BaseDevice device, IService service)
        {
            ICmdResult cmdResult = null;

            m_Log.DebugFormat($"Begin ReadServiceForcedPolling, device={device.Name}::IService={service.FinalServiceName}");

            // Same as the public forced read but without a param, so any param-dependent service
            // behaviour uses null.
            cmdResult = ReadServiceForced(device, service, null, true);

            m_Log.DebugFormat($"End ReadServiceForcedPolling, device={device.Name}::IService={service.FinalServiceName}");

            return cmdResult;
        }
        /// <summary>
        /// Read value with specification of device and service
        /// </summary>
        /// <param name="s_device_id">Device Id</param>
        /// <param name="s_service_id">Service Id</param>
        /// <returns>Value Read</returns>
        public ICmdResult ReadService(string s_device_id, string s_service_id)
        {
            // Does not check the started flag, so it also reads before Start or after Stop. It
            // passes a null param, so the IDiagPolling branch of InternalReadService is never
            // taken from here.
            ICmdResult cmdResult;
            BaseDevice device = SingDevices.SingDevices.Instance.GetDeviceByName(s_device_id);
            if (device != null)
            {
                // GetService looks the device up again by name; the device found above is used
                // only for the read itself.
                IService serv = GetService(s_device_id, s_service_id);
                if (serv != null)
                {
                    cmdResult = InternalReadService(device, serv, null);
                }
                else
                {
                    cmdResult = new CmdResult(s_device_id, s_service_id, -1, string.Format("Unable to find the service '{0}' for device '{1}'", s_service_id, device?.TypeName));
                }
            }
            else
            {
                cmdResult = new CmdResult(s_device_id, s_service_id, -1, string.Format("Unable to find the device '{0}'", s_device_id));

            }
            return cmdResult;
        }

        /// <summary>
        /// Also ignores the started flag. The service is found by the short type name and the full
        /// name goes in as param, which routes typeof(IDiagPolling) to the communication check.
        /// </summary>
        public ICmdResult ReadService(string s_device_id, Type serviceType)
        {
            CmdResult cmdResult;

            BaseDevice device = SingDevices.SingDevices.Instance.GetDeviceByName(s_device_id);
            if (device != null)
            {
                IService service = GetService(device, serviceType.Name);
                if (service != null)
                {
                    cmdResult = InternalReadService(device, service, serviceType.FullName) as CmdResult;
                }
                else
                {
                    cmdResult = new CmdResult(s_device_id, serviceType.FullName, -1, string.Format("Unable to find the service '{0}' for device '{1}'", serviceType.FullName, device?.TypeName));
                }
            }
            else
            {
                cmdResult = new CmdResult(s_device_id, serviceType.FullName, -1, string.Format("Unable to find the device '{0}'", s_device_id));

            }

            return cmdResult;
        }

        /// <summary>
        /// Builds a typed value from text for a write. Returns null when not started, when the
        /// service is unknown, or when s_value is null or empty.
        /// </summary>
        public CValue ValueFactory(string s_device_id, string s_service_id, string s_value)
        {
            CValue val = null;

            if (m_bStarted)
            {
                IService service = GetService(s_device_id, s_service_id);
                if (service != null)
                {
                    if (s_value != null
                        && s_value.Length > 0)
                    {
                        // Creates a new object of the same runtime type as the service's current
                        // value, through that type's constructor taking one string, which receives
                        // s_value. Activator.CreateInstance throws MissingMethodException when no
                        // such constructor exists.
                        val = Activator.CreateInstance(service.GetServiceValue().GetType(), new[] { s_value }) as CValue;
                    }
                }
            }
            return val;
        }
        /// <summary>
        /// Write service forced
        /// </summary>
        /// <param name="s_device_id"></param>
        /// <param name="s_service_id"></param>
        /// <param name="s_value"></param>
        /// <returns></returns>
        public ICmdResult WriteServiceForced(string s_device_id, string s_service_id, string s_value)
        {
            // Text-based write. The -1 'Unknown Type Value' result covers an unknown service and
            // an empty or null value alike, since ValueFactory returns null for each; a stopped
            // DCS returns null.
            ICmdResult cmdRequest = null;

            if (m_bStarted)
            {
                CValue val = ValueFactory(s_device_id, s_service_id, s_value);

                if (val != null)
                {
                    cmdRequest = WriteServiceForced(s_device_id, s_service_id, val);
                }
                else
                {
                    cmdRequest = new CmdResult(s_device_id, s_service_id, -1, "Unknown Type Value");
                }
            }

            return cmdRequest;
        }

        /// <summary>
        /// Force Write Service
        /// </summary>
        /// <param name="s_device_id"></param>
        /// <param name="s_service_id"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public ICmdResult WriteServiceForced(string s_device_id, string s_service_id, CValue value, object param = null)
        {
            // Returns null when not started, and also when the write is queued on a pending
            // transaction.
            ICmdResult cmdRequest = null;

            if (m_bStarted)
            {
                // d may be null; GetService then returns null and the combined check below reports
                // the -1 error.
                BaseDevice d = SingDevices.SingDevices.Instance.GetDeviceByName(s_device_id);

                IService service = GetService(d, s_service_id, param);

                if (service != null
                    && d != null)
                {
                    // the write service allowed
                    if ((service.Cfg.Access & ServiceCfg.ACCESS_W) > 0)
                    {
                        // A queued write leaves cmdRequest null, as for reads.
                        if (d.PendingTransaction)
                        {
                            //Add the write service in pending transaction
                            d.AddTransaction(new TransCmdWrite(service, value));
                        }
                        else
                        {
                            // call the write of the device with the forced mode
                            cmdRequest = d.WriteServiceForced(service, value, param);

                            // No try/catch surrounds the device write here, so an exception from
                            // it reaches the caller; a null reply becomes -7.
                            if (cmdRequest == null)
                            {
                                cmdRequest = new CmdResult(service.DeviceName, service.FinalServiceName, -7, "Error in WriteServiceForced");
                            }
                        }
                    }
                    else
                    {
                        // -5 when the write bit is clear in the service's access mask.
                        cmdRequest = new CmdResult(s_device_id, s_service_id, -5, "This service is not writable");
                    }
                }
                else
                {
                    cmdRequest = new CmdResult(s_device_id, s_service_id, -1, string.Format("Unable to find the service '{0}' for device '{1}'", s_service_id, s_device_id));
                }
            }

            return cmdRequest;
        }

        /// <summary>
        /// A copy of the supported type names, or null when not started.
        /// </summary>
        public List<string> BrowseDevicesTypesNames()
        {
            List<string> liste = null;
            if (m_bStarted)
            {
                liste = SingDevices.SingDevices.Instance.SupportedDevicesTypesList.ToList();
            }
            return liste;
        }

        /// <summary>
        /// Browse devices
        /// </summary>
        /// <returns></returns>
        public List<string> BrowseDevices(string serviceName)
        {
            Stopwatch elapsed = Stopwatch.StartNew();
            // Starts empty rather than null, so a stopped DCS or a failed lock still yields an
            // empty list.
            List<string> list = new List<string>();

            if (m_bStarted)
            {
                if (String.IsNullOrEmpty(serviceName))
                {
                    // Without a filter every device name is listed, and this branch does not take
                    // the device-list lock.
                    list = SingDevices.SingDevices.Instance.Devices.Select(d => d.Name).ToList();
                }
                else
                {
                    IList<BaseDevice> devList = SingDevices.SingDevices.Instance.Devices;
                    if (SingDevices.SingDevices.Instance.WaitAndLock())
                    {
                        try
                        {
                            foreach (BaseDevice d in devList)
                            {
                                // A device counts only if the service found under that name
                                // declares an interface type with exactly that short name and is
                                // activated.
                                if (DoesDeviceImplementService(d, serviceName))
                                {
                                    list.Add(d.Name);
                                }
                            }

                        }
                        finally
                        {
                            SingDevices.SingDevices.Instance.ReleaseLock();
                        }
                    }
                    else
                    {
                        m_Log.ErrorFormat($"Impossible to WaitAndLock in the concentrator.BrowseDevicesByService(string service_name)");
                    }
                }
            }
            else
            {
                m_Log.ErrorFormat($"Impossible to browse devices => DCS is not started!");
            }
            m_Log.Info($"BrowseDevices::Service={serviceName}::Count={list.Count}::Elasped time={elapsed.ElapsedMilliseconds}");

            return list;
        }

        /// <summary>
        /// Browse services of a device
        /// </summary>
        /// <param name="s_device"></param>
        /// <returns></returns>
        public List<string> BrowseServicesNames(string s_device)
        {
            // A one-argument call BrowseServicesNames(x) binds to this overload rather than the
            // one with optional parameters, because C# prefers the candidate that needs no default
            // arguments.
            Stopwatch elapsed = Stopwatch.StartNew();
            List<string> list = null;
            if (m_bStarted)
            {
                BaseDevice d = SingDevices.SingDevices.Instance.Devices.FirstOrDefault(x => x.Name == s_device);
                if (d != null)
                {
                    // Lists the Name of every service, with no product-compatibility filter.
                    list = d.Services.Values.Select(s => s.Name).ToList();
                }
            }
            // The Count field prints empty when the list is null, that is, when not started or the
            // device is unknown.
            m_Log.InfoFormat($"BrowseDevices::Device={s_device}::Count={(list == null ? String.Empty : list.Count.ToString())}::Elasped time={elapsed.ElapsedMilliseconds}");
            return list;
        }

        /// <summary>
        /// Builds one DTO per product-compatible service, pairing its FinalServiceName with the
        /// numeric id from ServiceIdDictionary, the reverse of the lookup used by ReadServiceById.
        /// </summary>
        public List<ServiceDto> BrowseServices(string s_device)
        {
            Stopwatch elapsed = Stopwatch.StartNew();
            List<ServiceDto> list = null;

            if (m_bStarted)
            {
                BaseDevice d = SingDevices.SingDevices.Instance.Devices.FirstOrDefault(x => x.Name == s_device);

                if (d != null)
                {
                    list = d.Services.Where(item => item.IsProductCompatible).Select(s =>
                    {
                        var servicedto = new ServiceDto();
                        servicedto.Id = ServiceIdDictionary.GetInstance().GetIdFromName(s.FinalServiceName);
                        servicedto.Type = s.FinalServiceName;
                        return servicedto;
                    }).ToList();
                }
            }
            m_Log.InfoFormat($"BrowseServices::Device={s_device}::Count={(list == null ? String.Empty : list.Count.ToString())}::Elasped time={elapsed.ElapsedMilliseconds}");
            return list;
        }

        /// <summary>
        /// A null or empty serviceName lists the FinalServiceName of compatible services; any other
        /// value lets the device's own browse filter them, with forceBrowsing passed through. Only
        /// the names list is returned; the type and service lists are dropped.
        /// </summary>
        public List<string> BrowseServicesNames(string s_device, string serviceName = null, bool forceBrowsing = false)
        {
            Stopwatch elapsed = Stopwatch.StartNew();

            List<Type> list_types = null;
            List<string> list_names = null;
            List<IService> list_services = null;
            if (m_bStarted)
            {
                if (String.IsNullOrEmpty(serviceName))
                {
                    BaseDevice d = SingDevices.SingDevices.Instance.Devices.FirstOrDefault(x => x.Name == s_device);
                    if (d != null)
                    {
                        list_names = (from s in d.Services where (s.IsProductCompatible) select s.FinalServiceName).ToList();
                    }
                }
                else
                {
                    BrowseServices(s_device, serviceName, out list_types, out list_names, out list_services, forceBrowsing);
                }

                // Logged only when started; a stopped call returns null without a log line.
                m_Log.InfoFormat($"BrowseServicesNames::Device={s_device}::Count={(list_names == null ? String.Empty : list_names.Count.ToString())}::Elasped time={elapsed.ElapsedMilliseconds}");
            }
            return list_names;
        }

        /// <summary>
        /// Browse services of a device
        /// </summary>
        /// <param name="s_device"></param>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        public List<string> BrowseServicesType(string s_device, string serviceName)
        {
            // Returns the names filled by the device browse for serviceName. A null serviceName
            // gives null, while an empty string is still sent to the device, unlike
            // BrowseServicesNames.
            List<Type> list_types = null;
            List<string> list_names = null;
            List<IService> list_services = null;
            if (m_bStarted)
            {
                if (serviceName != null)
                {
                    BrowseServices(s_device, serviceName, out list_types, out list_names, out list_services);
                }
            }
            return list_names;
        }


        /// <summary>
        /// Browse services of a device
        /// </summary>
        /// <param name="s_device"></param>
        /// <returns>List of service interface types</returns>
        public List<Type> BrowseServicesItf(string s_device)
        {
            List<Type> list = null;
            if (m_bStarted)
            {
                // The interface types declared by the services of the device.
                BaseDevice d = SingDevices.SingDevices.Instance.GetDeviceByName(s_device);
                if (d != null)
                {
                    // Flattens the ServiceTypeList of every service and removes repeats, e.g. two
                    // services that both declare the same interface contribute it once.
                    list = (from s in d.Services.Values select s.Cfg.ServiceTypeList).SelectMany(t => t).Distinct().ToList();
                }
            }
            return list;
        }

        /// <summary>
        /// Browse services from name of an InterfaceType which can be sent a commands.
        /// </summary>
        /// <param name="s_device">Device</param>
        /// <param name="serviceTypeList">Service Types of interest</param>
        /// <returns>Service name</returns>
        public List<string> BrowseCommandableServices(string s_device, List<string> serviceNamesList)
        {
            // Only the names are returned; the type and service lists the device fills are
            // discarded. The result is null when stopped or when the device is unknown.
            List<Type> serviceTypeList = null;
            List<string> serviceNames = null;
            List<IService> list_services = null;
            if (m_bStarted)
            {
                BaseDevice d = SingDevices.SingDevices.Instance.GetDeviceByName(s_device);
                if (d != null)
                {
                    d.BrowseCommandableServices(serviceNamesList, out serviceTypeList, out serviceNames, out list_services);
                }
                else
                {
                    serviceTypeList = null;
                    serviceNames = null;
                    list_services = null;
                }
            }
            return serviceNames;
        }

        /// <summary>
        /// Browse for a list of services all the writable services
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="services"></param>
        /// <returns></returns>
        public List<string> BrowseWritableServices(string deviceId, List<string> services)
        {
            // Filtering is left to the device; null when stopped or when the device is unknown.
            List<string> writables = null;
            if (m_bStarted)
            {
                BaseDevice device = SingDevices.SingDevices.Instance.GetDeviceByName(deviceId);
                if (device != null)
                {
                    writables = device.BrowseWritableServices(services);
                }
                else
                {
                    writables = null;
                }
            }
            return writables;
        }

        /// <summary>
        /// Answers from the device's PollingOk flag without contacting it; false for a stopped DCS
        /// or an unknown device.
        /// </summary>
        public bool CheckCommunication(string s_device)
        {
            bool communicationOk = false;

            m_Log.DebugFormat($"Begin CheckCommunication of Device {s_device}");

            if (m_bStarted)
            {
                BaseDevice d = SingDevices.SingDevices.Instance.GetDeviceByName(s_device);

                // if the device is connected / found
                if (d != null)
                {
                    if (d.PollingOk)
                    {
                        communicationOk = true;
                    }
                }
            }
            m_Log.DebugFormat($"End CheckCommunication of Device={s_device}::CommunicationOK={communicationOk}");

            return communicationOk;
        }

        /// <summary>
        /// Runs a polling cycle on the device through Polling.ProcessPollingForDevice and returns
        /// its outcome; the IDiagPolling read relies on it. Returns false without polling when
        /// stopped or when the device is unknown.
        /// </summary>
        public bool CheckCommunicationForced(string s_device)
        {
            bool communicationOk = false;

            m_Log.DebugFormat($"Begin CheckCommunicationForced of Device {s_device}");

            if (m_bStarted)
            {
                BaseDevice d = SingDevices.SingDevices.Instance.GetDeviceByName(s_device);

                if (d != null)
                {
                    communicationOk = Polling.ProcessPollingForDevice(d);
                }
            }
            m_Log.DebugFormat($"End CheckCommunicationForced of Device={s_device}::CommunicationOK={communicationOk}");

            return communicationOk;
        }
        #endregion Methods

        #region Protected Methods
        /// <summary>
        /// Parse the topology file
        /// </summary>
        protected void ParseTopologyFile()
        {
            // Both files are read from the executable's folder: the topology from
            // StartupPath\Network.xml and the definitions from StartupPath\DevicesDefinitions.xml,
            // joined with a backslash.
            SingDevices.SingDevices.Instance.LoadDeviceConfiguration(String.Format(@"{0}\{1}", System.Windows.Forms.Application.StartupPath, NETWORK_FILENAME), String.Format(@"{0}\{1}", System.Windows.Forms.Application.StartupPath, DEVICES_DEFINITIONS_FILENAME));
        }

        /// <summary>
        /// Resolves the device by name first; an unknown device gives null through the
        /// null-conditional call in the overload below.
        /// </summary>
        protected IService GetService(string deviceId, string serviceId, object param = null)
        {
            BaseDevice d = SingDevices.SingDevices.Instance.GetDeviceByName(deviceId);

            return GetService(d, serviceId, param);
        }

        protected IService GetService(BaseDevice device, string serviceId, object param = null)
        {
            // A null device returns null without calling FindService.
            return device?.FindService(serviceId, param, true);
        }

        /// <summary>
        /// Maps the numeric id to a name with ServiceIdDictionary; an id with no name, null or
        /// empty, yields null without a device lookup.
        /// </summary>
        protected IService GetService(BaseDevice device, int serviceNumber, object param)
        {
            string serviceId = ServiceIdDictionary.GetInstance().GetNameFromId(serviceNumber);

            IService service = null;

            if (!String.IsNullOrEmpty(serviceId))
            {
                service = GetService(device, serviceId, param);
            }

            return service;
        }

        /// <summary>
        /// Retrun a list of service and service names of a device
        /// </summary>
        /// <param name="s_device"></param>
        /// <param name="l_types">return the list of service type</param>
        /// <param name="l_names">return the list of service names</param>
        private void BrowseServices(string s_device, string serviceName, out List<Type> l_types, out List<string> l_names, out List<IService> l_services, bool forceBrowsing = false)
        {
            // C# requires every out parameter to be assigned on each path, hence the explicit
            // nulls for an unknown device.
            BaseDevice d = SingDevices.SingDevices.Instance.GetDeviceByName(s_device);
            if (d != null)
            {
                d.BrowseServices(serviceName, out l_types, out l_names, out l_services, forceBrowsing);
            }
            else
            {
                l_types = null;
                l_names = null;
                l_services = null;
            }
        }


        /// <summary>
        /// Example: for serviceName 'IFoo' and a found service whose ServiceTypeList holds IBar
        /// then IFoo, the loop matches at the second entry and returns true if the service is
        /// activated; an inactive service scans the whole list and returns false.
        /// </summary>
        private bool DoesDeviceImplementService(BaseDevice device, string serviceName)
        {
            bool implements = false;
            IService s = device.FindService(serviceName);
            if (s != null)
            {
                // The !implements condition ends the loop at the first activated match.
                for (int j = 0; j < s.Cfg.ServiceTypeList.Count && !implements; ++j)
                {
                    Type t = s.Cfg.ServiceTypeList[j];
                    if (serviceName == t.Name)
                    {
                        if (s.Activated)
                        {
                            implements = true;
                        }
                    }
                }
            }


            return implements;
        }

        #endregion Protected Methods

        #region ICanCommunicateWithDevicesAsync Members

        /// <summary>
        /// Adds (or removes) the client on the given notifier module and on the registration
        /// watcher, which reads the service from the device at the service's frequency; false when
        /// the service or the modules are not found.
        /// </summary>
        private bool Register(Type notifierType, string device_name, string service_name, object client_information, TimeSpan frequency, bool register)
        {
            IService service = GetService(device_name, service_name);
            // Picks every ClientTask module that is an instance of the requested notifier type,
            // plus every RegistrationWatcher; each picked module receives the same add or remove.
            var modules = SingManager.Instance.ModulesList.OfType<ClientTask>().Where(m => notifierType.IsInstanceOfType(m) || m is Registration.RegistrationWatcher).ToList();
            // Fewer than two matches returns false before any module is touched, e.g. a notifier
            // with no watcher, so no client is added to only one of them.
            if (service == null || modules.Count < 2)
            {
                return false;
            }
            foreach (ClientTask module in modules)
            {
                if (register)
                    module.AddClient(service, client_information, frequency);
                else
                    module.RemoveClient(service, client_information);
            }
            return true;
        }

        public bool RegisterForServiceSync(string device_name, Type service_type, object client_information)
        {
            // Sync registrations pass TimeSpan.Zero as the frequency; the type-based variants use
            // service_type.Name, the short name without namespace.
            return Register(typeof(Notifier.SyncNotifier), device_name, service_type.Name, client_information, TimeSpan.Zero, true);
        }

        public bool RegisterForServiceFreq(string device_name, Type service_type, object client_information, TimeSpan frequency)
        {
            // Only the frequency registrations forward a real frequency to the modules.
            return Register(typeof(Notifier.FreqNotifier), device_name, service_type.Name, client_information, frequency, true);
        }

        public bool UnRegisterForServiceFreq(string device_name, Type service_type, object client_information)
        {
            // Removal calls RemoveClient, which takes no frequency, so the Zero here is not used.
            return Register(typeof(Notifier.FreqNotifier), device_name, service_type.Name, client_information, TimeSpan.Zero, false);
        }

        public bool UnRegisterForServiceSync(string device_name, Type service_type, object client_information)
        {
            return Register(typeof(Notifier.SyncNotifier), device_name, service_type.Name, client_information, TimeSpan.Zero, false);
        }

        public bool UnRegisterForServiceSyncByName(string device_name, string serviceName, object client_information)
        {
            // The ByName variants pass the given name to the service lookup unchanged.
            return Register(typeof(Notifier.SyncNotifier), device_name, serviceName, client_information, TimeSpan.Zero, false);
        }

        public bool UnRegisterForServiceFreqByName(string device_name, string serviceName, object client_information)
        {
            return Register(typeof(Notifier.FreqNotifier), device_name, serviceName, client_information, TimeSpan.Zero, false);
        }

        public bool RegisterForServiceSyncByName(string device_name, string service_name, object client_information)
        {
            return Register(typeof(Notifier.SyncNotifier), device_name, service_name, client_information, TimeSpan.Zero, true);
        }

        public bool RegisterForServiceFreqByName(string device_name, string service_name, object client_information, TimeSpan frequency)
        {
            return Register(typeof(Notifier.FreqNotifier), device_name, service_name, client_information, frequency, true);
        }

        /// <summary>
        /// Registers the client with SingDiagnostic for diag_type and returns true whatever
        /// SingDiagnostic does.
        /// </summary>
        public bool RegisterForDiagnostic(Type diag_type, object client, DiagnosticEvent callback)
        {
            SingDiagnostic.Instance.Register(diag_type, client);
            return true;
        }

        public bool UnRegisterForDiagnostic(Type diag_type, object client, DiagnosticEvent callback)
        {
            SingDiagnostic.Instance.UnRegister(diag_type, client);
            return true;
        }

        /// <summary>
        /// Dispatches on exact type equality: IDiagPolling reads the device's communication state
        /// and IDiagnostic returns the DCS-wide snapshot. Any other type falls through to a failed
        /// result with code -1.
        /// </summary>
        public IDiagnosticResult ReadDiagnostic(Type diagnosticType, string deviceId)
        {
            IDiagnosticResult result = null;
            if (diagnosticType == typeof(IDiagPolling))
            {
                result = ReadPollingDiagnostic(deviceId, diagnosticType);
            }
            else if (diagnosticType == typeof(IDiagnostic))
            {
                result = ReadDcsDiagnostic(diagnosticType);
            }
            if (result == null)
            {
                result = new DiagnosticResult()
                {
                    Diagnostic = null,
                    Success = false,
                    ErrorInfo = "The specified diagnostic service is not yet implemented",
                    ErrorCode = -1,
                    DiagnosticType = diagnosticType,
                };
            }
            return result;
        }

        private IDiagnosticResult ReadPollingDiagnostic(string deviceId, Type typeDiagnostic)
        {
            IDiagnosticResult result;
            // The polling diagnostic reports Success true whatever the read gave. The read of
            // IDiagPolling succeeds either way and carries the outcome as a communication alarm,
            // whose Status is true when the device did not answer.
            ICmdResult cmdResult = ReadService(deviceId, typeof(IDiagPolling));
            // Example: a device that answers gives alarm Status false, so DiagPolling gets true; a
            // silent device gives Status true, so DiagPolling gets false.
            result = new DiagnosticResult()
            {
                Diagnostic = new DiagPolling(deviceId, cmdResult.Success && (cmdResult.Value as CBasicAlarm)?.Status == false),
                DiagnosticType = typeDiagnostic,
                Success = true,
            };
            return result;
        }

        /// <summary>
        /// Takes no device; the snapshot comes from the DcsDiagnosticManager held by SingManager.
        /// </summary>
        private IDiagnosticResult ReadDcsDiagnostic(Type typeDiagnostic)
        {
            IDiagnosticResult result;

            DcsDiagnosticManager dcsDiagnosticMgr = SingManager.Instance.DcsDiagnosticMgr as DcsDiagnosticManager;
            result = new DiagnosticResult()
            {
                Diagnostic = dcsDiagnosticMgr.GetDiagnosticDcs(),
                DiagnosticType = typeDiagnostic,
                Success = true,
            };
            return result;
        }
        #endregion
        public bool AddDevice(DeviceConfig device_config)
        {
            // The configuration calls that time themselves log the elapsed milliseconds together
            // with their result; none of them checks the started flag.
            Stopwatch elapsed = Stopwatch.StartNew();
            m_Log.Info($"Add device::{device_config}");
            bool result = SingDevices.SingDevices.Instance.AddDevice(device_config);
            m_Log.Info($"Result add device::Device={device_config.Name}::Elasped time={elapsed.ElapsedMilliseconds}::Result={result}");
            return result;
        }

        public bool RemoveDevice(string s_device_name)
        {
            Stopwatch elapsed = Stopwatch.StartNew();
            bool result = SingDevices.SingDevices.Instance.RemoveDevice(s_device_name);
            m_Log.InfoFormat($"RemoveDevice::Device={s_device_name}::Elasped time={elapsed.ElapsedMilliseconds}::Result={result}");
            return result;
        }

        public bool UpdateDeviceConfiguration(string s_device_name, DeviceConfig device_config)
        {
            // This and the getters below pass straight through to SingDevices.
            return SingDevices.SingDevices.Instance.UpdateDeviceConfiguration(s_device_name, device_config);
        }

        public DeviceConfig GetNewDeviceCfg(string s_device_name, string s_device_type)
        {
            return SingDevices.SingDevices.Instance.GetNewDeviceCfg(s_device_name, s_device_type);
        }

        public DeviceConfig GetDeviceCfg(string s_device_name)
        {
            return SingDevices.SingDevices.Instance.GetDeviceCfg(s_device_name);
        }

        public DevicesDefinitions GetDeviceDefinitions(string deviceType, string protocolType)
        {
            return SingDevices.SingDevices.Instance.GetDeviceDefinitions(deviceType, protocolType);
        }

        public IList<string> GetDeviceTypeNames()
        {
            return SingDevices.SingDevices.Instance.GetDeviceTypeNames();
        }

        public DevicesDefinitions GetServiceDefinitions(string s_device_name, string s_protocol_type)
        {
            return SingDevices.SingDevices.Instance.GetServiceDefinitions(s_device_name, s_protocol_type);
        }
        public ServiceDefinitions GetCommonServicesDefinitions()
        {
            return SingDevices.SingDevices.Instance.GetCommonServicesDefinitions();
        }

        public ConfigurationDescription GetDeviceCfgDescription(string s_device_type)
        {
            return SingDevices.SingDevices.Instance.GetDeviceCfgDiscription(s_device_type);
        }

        public bool AddService(ServiceConfigurationDto serviceConfig)
        {
            Stopwatch elapsed = Stopwatch.StartNew();

            bool bRes = SingDevices.SingDevices.Instance.AddService(serviceConfig);
            m_Log.InfoFormat($"AddService::Service={serviceConfig.ServiceName}::Device={serviceConfig.DeviceName}::Elasped time={elapsed.ElapsedMilliseconds}::Result={bRes}");

            return bRes;
        }

        public bool RemoveService(string deviceName, string serviceName, int serviceIndex)
        {
            Stopwatch elapsed = Stopwatch.StartNew();
            bool bRes = SingDevices.SingDevices.Instance.RemoveService(deviceName, serviceName, serviceIndex);
            m_Log.InfoFormat($"RemoveService::Service={serviceName}::Index={serviceIndex}::Elasped time={elapsed.ElapsedMilliseconds}::Result={bRes}");
            return bRes;
        }

        /// <summary>
        /// Sets ConfigFrequency on the service and returns the requested rate whether or not the
        /// service was found; only the error log records a miss.
        /// </summary>
        public TimeSpan UpdateServiceRefreshRate(string deviceName, string serviceName, TimeSpan rate)
        {
            IService s = SingDevices.SingDevices.Instance.GetService(deviceName, serviceName);
            if (s != null)
            {
                s.ConfigFrequency = rate;
            }
            else
            {
                m_Log.ErrorFormat($"ERR : UpdateServiceRefreshRate {deviceName}.{serviceName} not found");
            }
            return rate;
        }

        public bool SetDeviceParameters(DeviceParameters request)
        {
            bool bOk = false;

            bOk = SingDevices.SingDevices.Instance.UpdateDeviceParameters(request);

            return bOk;
        }

        public IList<string> GetComPortList()
        {
            IList<string> rList = new List<string>();
            // GetPortNames lists the serial port names known to the system; the empty list created
            // above is replaced.
            rList = System.IO.Ports.SerialPort.GetPortNames().ToList();
            return rList;
        }

        /// <summary>
        /// Starts from the same port list and renames ports that belong to matching USB devices. A
        /// port whose device instance id matches the first pattern gets '_USB_NM' appended, and one
        /// matching the second gets '_USB_BCMS'.
        /// </summary>
        public IList<string> GetComPortListExtended()
        {
            IList<string> rList = new List<string>();
            rList = System.IO.Ports.SerialPort.GetPortNames().ToList();

            Win32Wrapper.DeviceInfoData oDInfoData = new Win32Wrapper.DeviceInfoData();

            // Builds a lowercase pattern from Win32Wrapper.PMD_VID and PMD_PID, each as four hex
            // digits, e.g. a value 0x1A prints as '001a'; the matching below upper-cases both
            // sides, so case does not matter.
            string sCmpPID = string.Format("vid_{0:x4}&pid_{1:x4}", Win32Wrapper.PMD_VID, Win32Wrapper.PMD_PID);
            string sRennetixTypePID = "VID_0403+PID_6001+PDI_1";

            Guid gHid = Win32Wrapper.HIDGuid;
            IntPtr hInfoSet;

            // Requests a device information set for the HID class guid, with the flag value passed
            // as is; the set is freed in the finally below.
            hInfoSet = Win32Wrapper.SetupDiGetClassDevs(
                                                           ref gHid
                                                           , IntPtr.Zero
                                                           , IntPtr.Zero
                                                           , 6u);

            if (hInfoSet == Win32Wrapper.INVALID_HANDLE_VALUE)
            {
                m_Log.ErrorFormat("Failed to get device information set for the COM ports for guid class: " + gHid);
            }
            else
            {
                try
                {
                    // Use an enumeration loop to identify all devices for the class
                    oDInfoData.Size = Convert.ToUInt16(Marshal.SizeOf(typeof(Win32Wrapper.DeviceInfoData)));

                    // Index-based enumeration: SetupDiEnumDeviceInfo returns false once iIndex
                    // passes the last device, which ends the loop; Size was set just above because
                    // the call requires it.
                    int iIndex = 0;
                    while (Win32Wrapper.SetupDiEnumDeviceInfo(hInfoSet, iIndex, ref oDInfoData))
                    {
                        string sPath = GetDevicePath(hInfoSet, ref oDInfoData);

                        // A path that contains neither pattern, such as the placeholder
                        // GetDevicePath returns when the instance id cannot be read, leaves the
                        // list unchanged.
                        if (sPath.ToUpper().IndexOf(sCmpPID.ToUpper()) >= 0)
                        {
                            string sDevName = GetDeviceName(hInfoSet, oDInfoData);
                            // adding our part

                            if (rList.Contains(sDevName))
                            {
                                // Remove then Add moves the port to the end with its suffix, e.g.
                                // ['COM1','COM5'] becomes ['COM1','COM5_USB_NM']. A port not
                                // already in the list is not added.
                                rList.Remove(sDevName);
                                rList.Add(sDevName + "_USB_NM");
                            }

                        }

                        // Checked independently of the first pattern; if both matched, this lookup
                        // finds the name already renamed and leaves it alone.
                        if (sPath.ToUpper().IndexOf(sRennetixTypePID.ToUpper()) >= 0)
                        {
                            string sDevName = GetDeviceName(hInfoSet, oDInfoData);

                            if (rList.Contains(sDevName))
                            {
                                rList.Remove(sDevName);
                                rList.Add(sDevName + "_USB_BCMS");
                            }

                        }

                        iIndex++;
                    }
                }
                catch (Exception ex)
                {
                    // An exception ends the enumeration; ports renamed so far keep their suffix.
                    m_Log.ErrorFormat(ex.Message);
                }
                finally
                {
                    // Clean up the unmanaged memory allocations.
                    Win32Wrapper.SetupDiDestroyDeviceInfoList(hInfoSet);
                }
            }
            return rList;
        }

        private string GetDevicePath(
                                     IntPtr hInfoSet
                                     , ref Win32Wrapper.DeviceInfoData oInfoDatas)
        {
            int iBufferSize = 0;
            // A placeholder of 259 '0' characters is copied to unmanaged memory, and
            // SetupDiGetDeviceInstanceId is asked to write the instance id there within that
            // length. The id is read back only when the call returns true; otherwise the
            // placeholder itself is returned.
            string sDeviceInstanceID = new string('0', 260 - 1);
            IntPtr pnlstr = Marshal.StringToHGlobalAuto(sDeviceInstanceID);
            // May return 0 if structures are available.
            if (Win32Wrapper.SetupDiGetDeviceInstanceId(hInfoSet, ref oInfoDatas, pnlstr, sDeviceInstanceID.Length, ref iBufferSize))
            {
                // The unmanaged buffer is read back as ANSI text.
                sDeviceInstanceID = Marshal.PtrToStringAnsi(pnlstr);
            }
            return sDeviceInstanceID;
        }

        /// <summary>
        /// Reads the PortName registry value of the device, the name GetComPortListExtended
        /// compares with the entries from GetPortNames.
        /// </summary>
        private string GetDeviceName(
                                      IntPtr pDevInfoSet
                                      , Win32Wrapper.DeviceInfoData deviceInfoData)
        {
            string sFirendlyName;
            StringBuilder pszBuffer = new StringBuilder(256);

            // access the registry information for our port
            IntPtr hDeviceRegistryKey;
            // Opens the device-specific key (DIREG_DEV) of the global profile with read access.
            hDeviceRegistryKey = Win32Wrapper.SetupDiOpenDevRegKey(
                                                                    pDevInfoSet
                                                                    , ref deviceInfoData
                                                                    , Win32Wrapper.DICS_FLAG_GLOBAL
                                                                    , 0
                                                                    , Win32Wrapper.DIREG_DEV
                                                                    , Win32Wrapper.KEY_READ);

            // A failed open is only logged; the method goes on and returns whatever text the
            // buffer holds, empty if nothing was written into it.
            if (hDeviceRegistryKey == IntPtr.Zero)
                m_Log.ErrorFormat("Failed to open a registry key for device-specific configuration information");


            try
            {
                uint lpRegKeyType;
                // Carries the buffer capacity, 256, into RegQueryValueEx and receives back the
                // size written.
                uint Reserved = (uint)pszBuffer.Capacity;
                int iRes;
                iRes = Win32Wrapper.RegQueryValueEx(
                                                     hDeviceRegistryKey
                                                     , "PortName"
                                                     , 0
                                                     , out lpRegKeyType
                                                     , pszBuffer
                                                     , ref Reserved);

                if (iRes != 0)
                {
                    m_Log.ErrorFormat("Can not read registry value PortName for device " + deviceInfoData.InterfaceClassGuid);
                }
            }
            catch (Exception ex)
            {
                m_Log.ErrorFormat(ex.Message);
            }
            finally
            {
                // Closed in finally so the key is released even when the query throws.
                Win32Wrapper.RegCloseKey(hDeviceRegistryKey);
            }
            sFirendlyName = pszBuffer.ToString();
            return sFirendlyName;
        }

        #region Constants

        /// <summary>
        /// Joined with the startup folder by ParseTopologyFile, as is DEVICES_DEFINITIONS_FILENAME.
        /// </summary>
        public const string NETWORK_FILENAME = "Network.xml";
        public const string COMMONSERVICE_DEFINITION_FILENAME = "CommonServicesDefinition.xml";
        public const string DEVICES_DEFINITIONS_FILENAME = "DevicesDefinitions.xml";

        #region Network XMl node
        public const string XML_NODE_TOPOLOGY = "Topology";
        #endregion

        #region Devices Defintion XML Node
        public const string XML_NODE_DEF = "DevicesDefinition"; //Devices.def
        public const string XML_ASSEMBLY_PATH = "AssemblyPath";
        public const string XML_CLASS_NAME = "Class"; // IDevice GetClassName
        public const string XML_ID_VALUE = "Id";
        #endregion

        #region Device Config XML Node
        public const string XML_NODE_CONFIG_DRIVER = "ConfigDriver";
        public const string XML_NODE_CONFIG_PROTO = "ConfigProto";
        public const string XML_NODE_DEVICE = "Device"; //Devices.xml
        #endregion

        #region Device Config XML Attributes
        public const string XML_ATTR_TYPE = "Type"; // from Devices.xml
        #endregion

        #endregion Constants
    }
}
