/*
 * Exposes the device concentrator to remote clients as a single shared service object: browsing
 * devices and services, reading and writing values, editing device and service configuration, and
 * subscribing to value changes and diagnostics. Construction runs the whole start sequence: the
 * concentrator and the module list are obtained from their singletons, each module gets
 * BeforeStart, the concentrator starts, and each module gets AfterStart; Stop and Dispose run the
 * matching stop hooks. Subscriptions are made with the caller's session callback, which is cached
 * per session so that registering and unregistering pass the concentrator the same object. When a
 * notifier or the diagnostic manager raises an event with a subscriber list, every subscriber is
 * called back, and one that fails is removed from the modules, the diagnostic manager and the
 * session cache. Most operations forward to the concentrator and return null, false or zero once
 * Stop has released it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Rennetix.Concentrator;
using Rennetix.Concentrator.Diagnostic;
using Rennetix.Device;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.DCSDataAccessLayer.Model.Services;
using Rennetix.Manager;
using Rennetix.Modules;
using Rennetix.Modules.Notifier;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Diagnostic;
using log4net;

namespace Rennetix.ConcentratorWCFSvc
{
    /// <summary>
    /// One instance serves every client and calls can run on several threads at once, without being
    /// marshalled to a synchronization context, so shared per-client state lives in a concurrent
    /// dictionary.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class ConcWCFService : IConcWCFServiceEx1, IConcWCFService, IWCFService, IDisposable
    {
        #region Attributes

        /// <summary>
        /// Shared by every instance; start and stop are logged at Warn level so they show up even
        /// with debug logging off.
        /// </summary>
        static ILog _log = LogManager.GetLogger(typeof(ConcWCFService));

        /// <summary>
        /// Assigned in IocCreate and set back to null by Stop; guarded methods test it and return
        /// their default value instead of calling through.
        /// </summary>
        Concentrator.Concentrator _concentrator = null;

        /// <summary>
        /// Its diagnosticOccured event is wired to diagnostic_eventOccured in BeforeStart, and
        /// clients whose channel fails are unregistered from it.
        /// </summary>
        IDiagnosticMgt _diagnostic = null;
        /// <summary>
        /// Both notifiers are created here rather than by SingManager and added to its module list;
        /// their ServiceUpdated events drive service_serviceUpdated.
        /// </summary>
        INotifier _syncNotifier = null;
        INotifier _freqNotifier = null;
        IModule _polling = null;
        IModule _deviceVersion = null;
        IModule _cache = null;

        /// <summary>
        /// Becomes true only after a complete start sequence, so a second Start call skips module
        /// creation and the start hooks.
        /// </summary>
        bool _started = false;

        /// <summary>
        /// The callback channel of each client session. Mono hands out a new callback object on each
        /// call, so the session's first one is kept: registrations are keyed by that object and
        /// must find it again when the client unregisters.
        /// </summary>
        readonly ConcurrentDictionary<string, IConcentratorEventsCallback> _callbacks = new ConcurrentDictionary<string, IConcentratorEventsCallback>();
        #endregion

        /// <summary>
        /// Returns the callback cached for the current session, storing the context's channel on
        /// the first call. Example: the first call in session "A" stores channel X; later calls in
        /// "A" get X even if the context would hand out a new object. A null session id is mapped
        /// to the empty string, so all sessionless callers share one entry.
        /// </summary>
        private IConcentratorEventsCallback CallbackChannel()
        {
            // OperationContext.Current belongs to the incoming call, so it is read here on the
            // calling thread and captured for the factory.
            OperationContext context = OperationContext.Current;
            return _callbacks.GetOrAdd(context.SessionId ?? string.Empty, id => context.GetCallbackChannel<IConcentratorEventsCallback>());
        }

        #region Construction

        /// <summary>
        /// Building the service starts the concentrator and all modules, so construction does the
        /// full start sequence before any operation can run.
        /// </summary>
        public ConcWCFService()
        {
            Start();
        }
        #endregion

        #region Ioc

        /// <summary>
        /// Must run before the module hooks: it fills SingManager's module list, which BeforeStart,
        /// AfterStart, Stop and the device fan-out methods iterate. Start calls it only while
        /// _started is false, so the notifiers are not added twice.
        /// </summary>
        private void IocCreate()
        {
            // create objects
            _concentrator = Concentrator.Concentrator.Instance;

            _diagnostic = SingDiagnostic.Instance;

            // ioc
            SingManager.Instance.IocCreate();

            // The notifiers and the registration watcher are modules of Rennetix.Concentrator
            // that SingManager does not create; they start and stop with the other modules.
            _syncNotifier = new Concentrator.Notifier.SyncNotifier();
            _freqNotifier = new Concentrator.Notifier.FreqNotifier();
            // The explicit casts throw InvalidCastException if a notifier does not implement
            // IModule; adding them here puts them in the list before the BeforeStart loop reads
            // it.
            SingManager.Instance.ModulesList.Add((IModule)_syncNotifier);
            SingManager.Instance.ModulesList.Add((IModule)_freqNotifier);
            SingManager.Instance.ModulesList.Add(new Concentrator.Registration.RegistrationWatcher());

            // Read only after SingManager.IocCreate, which is where these managers are made
            // available.
            _deviceVersion = SingManager.Instance.DeviceVersionMgr;
            _polling = SingManager.Instance.PollingMgr;
            _cache = SingManager.Instance.CacheMgr;
        }

        /// <summary>
        /// Returns "." whatever the registry holds, so any path built from it is resolved against
        /// the process working directory.
        /// </summary>
        public string GetDefaultPahFromRegistry()
        {
            string path = "."; //use current directory
            return path;
        }

        /// <summary>
        /// Order matters: objects are created first so that the loop sees the complete module list,
        /// each module's BeforeStart runs in list order, and the event handlers are attached last.
        /// </summary>
        private void BeforeStart()
        {
            IocCreate();
            foreach (IModule element in SingManager.Instance.ModulesList)
            {
                element.BeforeStart();
            }


            // _freqNotifier and _syncNotifier are assigned in IocCreate; their value changes reach
            // the clients through service_serviceUpdated.
            if (_freqNotifier != null)
            {
                // Both notifiers share one handler, since sync and frequency updates are delivered
                // to clients in the same way.
                _freqNotifier.ServiceUpdated += service_serviceUpdated;
            }
            if (_syncNotifier != null)
            {
                _syncNotifier.ServiceUpdated += service_serviceUpdated;
            }

            if (_diagnostic != null)
            {
                // The same handler is also passed to the concentrator by RegisterForDiagnostic and
                // UnRegisterForDiagnostic.
                _diagnostic.diagnosticOccured += diagnostic_eventOccured;
            }
        }
        #endregion
        #region Start/Stop

        /// <summary>
        /// Runs BeforeStart, then the concentrator's Start, then AfterStart, and only then sets
        /// _started; the start and end of the sequence are logged with the flag's value.
        /// </summary>
        public void Start()
        {
            _log.Warn(string.Format("Start service::Started={0}", _started));
            if (!(_started))
            {
                BeforeStart();
                if (_concentrator != null)
                {
                    _concentrator.Start();
                }
                AfterStart();
                _started = true;
            }
            _log.Warn(string.Format("Start service done::Started={0}", _started));
        }

        private void AfterStart()
        {
            foreach (IModule element in SingManager.Instance.ModulesList)
            {
                element.AfterStart();
            }
        }

        /// <summary>
        /// Reports the concentrator's own flag, not _started; once Stop has released the
        /// concentrator it returns false.
        /// </summary>
        public bool Started()
        {
            bool ret = false;
            if (_concentrator != null)
            {
                ret = _concentrator.Started;
            }
            return ret;
        }

        /// <summary>
        /// Hooks run in three steps: every module's BeforeStop, then the concentrator stops and is
        /// released, then every module's AfterStop. A second call runs the module hooks again but
        /// skips the concentrator, which is already null.
        /// </summary>
        public void Stop()
        {
            _log.Warn(string.Format("Stop service::Started={0}", _started));

            foreach (IModule element in SingManager.Instance.ModulesList)
            {
                element.BeforeStop();
            }

            if (_concentrator != null)
            {
                _concentrator.Stop();
                // From here on the guarded operations return null, false or zero instead of
                // reaching a stopped concentrator.
                _concentrator = null;
            }

            foreach (IModule element in SingManager.Instance.ModulesList)
            {
                element.AfterStop();
            }
            _log.Warn(string.Format("Stop service done::Started={0}", _started));
        }
        #endregion

        #region Browse

        /// <summary>
        /// Returns null, not an empty list, when the concentrator has been released, so clients can
        /// tell a stopped service from one with no device types.
        /// </summary>
        public List<string> BrowseDevicesTypesNames()
        {
            List<string> devices = null;
            if (_concentrator != null)
            {
                devices = _concentrator.BrowseDevicesTypesNames();
            }
            return devices;
        }

        /// <summary>
        /// Passes an empty service name to the same concentrator call that
        /// BrowseDevicesByServiceName makes with a real name.
        /// </summary>
        public List<string> BrowseDevices()
        {
            List<string> devices = null;
            if (_concentrator != null)
            {
                devices = _concentrator.BrowseDevices("");
            }
            return devices;
        }

        /// <summary>
        /// The optional service_name is forwarded as is, and the third argument is always false
        /// here.
        /// </summary>
        public List<string> BrowseServicesNames(string s_device, string service_name = null)
        {
            List<string> services = null;
            if (_concentrator != null)
            {
                services = _concentrator.BrowseServicesNames(s_device, service_name, false);
            }
            return services;
        }

        public List<ServiceDto> BrowseServices(string s_device)
        {
            List<ServiceDto> services = null;
            if (_concentrator != null)
            {
                services = _concentrator.BrowseServices(s_device);
            }
            return services;
        }

        public List<string> BrowseDevicesByServiceName(string serviceName)
        {
            List<string> devices = null;
            if (_concentrator != null)
            {
                devices = _concentrator.BrowseDevices(serviceName);
            }
            return devices;
        }

        public List<string> BrowseCommandableServices(string s_device, List<string> service_names)
        {
            List<string> services = null;
            if (_concentrator != null)
            {
                services = _concentrator.BrowseCommandableServices(s_device, service_names);
            }
            return services;
        }

        public List<string> BrowseWritableServices(string deviceId, List<string> services)
        {
            List<string> ret = null;
            if (_concentrator != null)
            {
                ret = _concentrator.BrowseWritableServices(deviceId, services);
            }
            return ret;
        }
        #endregion

        #region Read/Write

        /// <summary>
        /// The forced read and write variants return null when the concentrator has been released;
        /// the result object comes straight from the concentrator.
        /// </summary>
        public ICmdResult ReadServiceForced(string s_dev_name, string s_service_name, object param)
        {
            ICmdResult res = null;
            if (_concentrator != null)
            {
                res = _concentrator.ReadServiceForced(s_dev_name, s_service_name, param);
            }
            return res;
        }

        /// <summary>
        /// The value arrives as text; WriteServiceForcedValue calls the overload that takes a
        /// CValue and an extra parameter.
        /// </summary>
        public ICmdResult WriteServiceForced(string s_dev_name, string s_service_name, string s_value)
        {
            ICmdResult res = null;
            if (_concentrator != null)
            {
                res = _concentrator.WriteServiceForced(s_dev_name, s_service_name, s_value);
            }
            return res;
        }

        public ICmdResult WriteServiceForcedValue(string s_dev_name, string s_service_name, CValue o_value, object param)
        {
            ICmdResult res = null;
            if (_concentrator != null)
            {
                res = _concentrator.WriteServiceForced(s_dev_name, s_service_name, o_value, param);
            }
            return res;
        }

        /// <summary>
        /// Dereferences _concentrator directly, so it requires the service to be started and not
        /// stopped.
        /// </summary>
        public ICmdResult ReadService(string s_dev_name, string s_service_name, object param)
        {
            return _concentrator.ReadService(s_dev_name, s_service_name, param);
        }

        #endregion

        #region Register Sync

        /// <summary>
        /// The session's cached callback becomes the subscriber object; the notifier later hands it
        /// back in the clients list of service_serviceUpdated. Returns false without a callback,
        /// and requires a started concentrator.
        /// </summary>
        public bool RegisterForServiceSync(string s_dev_name, string s_service_name)
        {
            bool res = false;
            _log.Debug(string.Format("RegisterForServiceSync - deb"));


            IConcentratorEventsCallback callback = CallbackChannel();
            if (callback != null)
            {
                res = _concentrator.RegisterForServiceSyncByName(s_dev_name, s_service_name, callback);
            }
            return res;
        }

        /// <summary>
        /// Same as RegisterForServiceSync but selects the service by type; the Error-level log
        /// lines only mark entry and exit.
        /// </summary>
        public bool RegisterForServiceSyncByType(string s_dev_name, Type service_type)
        {
            bool res = false;
            IConcentratorEventsCallback callback = CallbackChannel();

            _log.ErrorFormat("Register -deb");


            if (callback != null)
            {
                res = _concentrator.RegisterForServiceSync(s_dev_name, service_type, callback);
            }

            _log.ErrorFormat("Register -fin");

            return res;
        }

        /// <summary>
        /// Passes the cached callback, the same object used at registration, so the concentrator
        /// can match and remove the subscription.
        /// </summary>
        public bool UnRegisterForServiceSyncByType(string s_dev_name, Type service_type)
        {
            bool res = false;
            IConcentratorEventsCallback callback = CallbackChannel();
            if (callback != null)
            {
                res = _concentrator.UnRegisterForServiceSync(s_dev_name, service_type, callback);
            }
            return res;
        }

        public bool UnRegisterForServiceSync(string s_dev_name, string service_name)
        {
            bool res = false;
            IConcentratorEventsCallback callback = CallbackChannel();
            if (callback != null)
            {
                res = _concentrator.UnRegisterForServiceSyncByName(s_dev_name, service_name, callback);
            }
            return res;
        }
        #endregion

        #region Register Frequency
        /// <summary>
        /// The frequency is forwarded as given; updates for these subscriptions come through
        /// _freqNotifier.
        /// </summary>
        public bool RegisterForServiceFreqByType(string s_dev_name, Type service_type, TimeSpan frequency)
        {
            bool res = false;
            IConcentratorEventsCallback callback = CallbackChannel();
            if (callback != null)
            {
                res = _concentrator.RegisterForServiceFreq(s_dev_name, service_type, callback, frequency);
            }
            return res;
        }

        public bool RegisterForServiceFreq(string s_dev_name, string service_name, TimeSpan frequency)
        {
            bool res = false;
            IConcentratorEventsCallback callback = CallbackChannel();
            if (callback != null)
            {
                res = _concentrator.RegisterForServiceFreqByName(s_dev_name, service_name, callback, frequency);
            }
            return res;
        }

        public bool UnRegisterForServiceFreqByType(string s_dev_name, Type service_type)
        {
            bool res = false;
            IConcentratorEventsCallback callback = CallbackChannel();
            if (callback != null)
            {
                res = _concentrator.UnRegisterForServiceFreq(s_dev_name, service_type, callback);
            }
            return res;
        }

        /// <summary>
        /// Relies on CallbackChannel returning the session's first callback object, which is the
        /// one the frequency registration stored.
        /// </summary>
        public bool UnRegisterForServiceFreq(string s_dev_name, string service_name)
        {
            bool res = false;
            IConcentratorEventsCallback callback = CallbackChannel();
            if (callback != null)
            {
                res = _concentrator.UnRegisterForServiceFreqByName(s_dev_name, service_name, callback);
            }
            return res;
        }
        #region Callback

        /// <summary>
        /// Called by both notifiers. The subscriber list is copied first, so the loop is unaffected
        /// if unregistering a failed client changes the source list. Each client has its own try
        /// block, so one failure does not stop delivery to the rest.
        /// </summary>
        private void service_serviceUpdated(string device_name, string service_name, CValue new_value, List<object> clients)
        {
            // call callback of subscribers
            foreach (object client in clients.ToList())
            {
                try
                {
                    // A subscriber that is not a callback becomes null here; the call below then
                    // throws and is handled like a lost connection.
                    IConcentratorEventsCallback callback = client as IConcentratorEventsCallback;
                    _log.Debug("NotifyServiceUpdated - deb");
                    callback.NotifyServiceValueChanged(device_name, service_name, new_value);
                    _log.Debug("NotifyServiceUpdated - fin");
                }
                catch
                {
                    _log.Error(string.Format("ERR - connection lost for client when Notifying Change {0}.{1}", device_name, service_name));
                    // Any exception, such as a closed channel or a timeout, counts as a lost
                    // connection, and the client is removed everywhere.
                    ClientConnectionLost(client);
                }
            }
        }
        #endregion
        #endregion

        #region CheckConnection

        /// <summary>
        /// The callback is obtained, which also caches it for the session, but only the device name
        /// goes to the concentrator; returns false when the session has no callback.
        /// </summary>
        public bool CheckCommunication(string s_device)
        {
            bool res = false;
            IConcentratorEventsCallback callback = CallbackChannel();
            _log.DebugFormat(string.Format("CheckCommunication2 of Device {0}", s_device));
            if (callback != null)
            {
                res = _concentrator.CheckCommunication(s_device);
            }
            return res;
        }

        #endregion

        #region Diagnostic
        /// <summary>
        /// Registers the session callback together with diagnostic_eventOccured as the handler that
        /// delivers the events of this diagnostic type.
        /// </summary>
        public bool RegisterForDiagnostic(Type diag_type)
        {
            bool res = false;
            IConcentratorEventsCallback callback = CallbackChannel();
            if (callback != null)
            {
                res = _concentrator.RegisterForDiagnostic(diag_type, callback, diagnostic_eventOccured);
            }
            return res;
        }

        public bool UnRegisterForDiagnostic(Type diag_type)
        {
            bool res = false;
            IConcentratorEventsCallback callback = CallbackChannel();
            if (callback != null)
            {
                res = _concentrator.UnRegisterForDiagnostic(diag_type, callback, diagnostic_eventOccured);
            }
            return res;
        }

        /// <summary>
        /// Reads on demand, without a subscription; returns null when the concentrator has been
        /// released.
        /// </summary>
        public IDiagnosticResult ReadDiagnostic(Type diagnosticType, string deviceId)
        {
            IDiagnosticResult ret = null;
            if (_concentrator != null)
            {
                ret = _concentrator.ReadDiagnostic(diagnosticType, deviceId);
            }
            return ret;
        }

        /// <summary>
        /// Same delivery pattern as service_serviceUpdated: a copied list, a try block per client,
        /// and removal of any client whose callback throws.
        /// </summary>
        void diagnostic_eventOccured(IDiagnostic new_value, List<object> clients)
        {
            // call callback of subscribers
            foreach (object client in clients.ToList())
            {
                try
                {
                    IConcentratorEventsCallback callback = client as IConcentratorEventsCallback;
                    _log.Debug("diag_eventOccured - deb");
                    callback.NotifyDiagnosticEvent(new_value);
                    _log.Debug("diag_eventOccured - fin");
                }
                catch
                {
                    _log.Debug(string.Format(" connection lost for client"));
                    ClientConnectionLost(client);
                }
            }
        }

        #endregion


        #region Device

        /// <summary>
        /// Modules learn of the new device only when the concentrator reports success. Exceptions
        /// are logged and false is returned, so the client never sees the exception.
        /// </summary>
        public bool AddDevice(DeviceConfig device_config)
        {
            bool res = false;
            try
            {
                if (_concentrator != null)
                {
                    res = _concentrator.AddDevice(device_config);

                    if (res)
                    {
                        AddOfDeviceReferenceInAllThread(device_config.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error("Impossible to add the device " + device_config.Name + " . An Exception occur: " + ex.ToString());
            }

            return res;
        }

        /// <summary>
        /// Tells every module, in list order, that a device name is now valid so each can take up
        /// its own references to it.
        /// </summary>
        private void AddOfDeviceReferenceInAllThread(string deviceName)
        {
            foreach (IModule element in SingManager.Instance.ModulesList)
            {
                element.OnDeviceAdded(deviceName);
            }
        }

        /// <summary>
        /// The result starts as true, so a name with no device, or a released concentrator, counts
        /// as a successful removal. Modules drop their references before the concentrator removes
        /// the device.
        /// </summary>
        public bool RemoveDevice(string s_device_name)
        {
            bool res = true;
            try
            {
                if (_concentrator != null && Concentrator.SingDevices.SingDevices.Instance.GetDeviceByName(s_device_name) != null)
                {
                    // remove references in all module
                    RemoveOfDeviceRefrenceInAllThread(s_device_name);

                    res = _concentrator.RemoveDevice(s_device_name);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Impossible to remove the device " + s_device_name + " . An Exception occur: " + ex.ToString());
            }

            return res;
        }

        /// <summary>
        /// Counterpart of AddOfDeviceReferenceInAllThread: every module is told to forget the
        /// device name.
        /// </summary>
        private void RemoveOfDeviceRefrenceInAllThread(string deviceName)
        {
            foreach (IModule element in SingManager.Instance.ModulesList)
            {
                element.OnDeviceRemoved(deviceName);
            }
        }

        /// <summary>
        /// The old name is withdrawn from all modules first, then re-announced under whichever name
        /// the device ends up with. Example: renaming "PLC1" to "PLC2" calls
        /// OnDeviceRemoved("PLC1"), then OnDeviceAdded("PLC2") on success or OnDeviceAdded("PLC1")
        /// if the concentrator refuses.
        /// </summary>
        public bool UpdateDeviceConfiguration(string s_actual_device_name, DeviceConfig device_config)
        {
            bool res = false;
            try
            {
                if (_concentrator != null)
                {

                    // remove references in all module
                    RemoveOfDeviceRefrenceInAllThread(s_actual_device_name);

                    res = _concentrator.UpdateDeviceConfiguration(s_actual_device_name, device_config);

                    if (res)
                    {
                        // update all references in all module
                        AddOfDeviceReferenceInAllThread(device_config.Name);
                    }
                    else
                    {
                        // update all references in all module with the actual name
                        AddOfDeviceReferenceInAllThread(s_actual_device_name);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error("Impossible to update the device " + s_actual_device_name + " . An Exception occur: " + ex.ToString());
            }
            return res;
        }

        /// <summary>
        /// The configuration and definition getters below share one pattern: they forward to the
        /// concentrator, log any exception with its details, and return null when stopped or on
        /// error.
        /// </summary>
        public DeviceConfig GetNewDeviceCfg(string s_device_name, string s_device_type)
        {
            DeviceConfig res = null;
            try
            {
                if (_concentrator != null)
                {
                    res = _concentrator.GetNewDeviceCfg(s_device_name, s_device_type);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Impossible to get the new device configuration " + s_device_name + " . An Exception occur: " + ex.ToString());
            }
            return res;
        }

        public DeviceConfig GetDeviceCfg(string s_device_name)
        {
            DeviceConfig res = null;
            try
            {
                if (_concentrator != null)
                {
                    res = _concentrator.GetDeviceCfg(s_device_name);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Impossible to get the existing device configuration " + s_device_name + " . An Exception occur: " + ex.ToString());
            }
            return res;
        }

        public DevicesDefinitions GetDeviceDefinitions(string deviceType, string protocolType)
        {
            DevicesDefinitions ret = null;
            try
            {
                if (_concentrator != null)
                {
                    ret = _concentrator.GetDeviceDefinitions(deviceType, protocolType);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Impossible to get the device definitions for type " +
                    deviceType + " and protocol " + protocolType + ". An Exception occur: " + ex.ToString());
            }
            return ret;
        }

        public IList<string> GetDeviceTypeNames()
        {
            IList<string> ret = null;
            try
            {
                if (_concentrator != null)
                {
                    ret = _concentrator.GetDeviceTypeNames();
                }
            }
            catch (Exception ex)
            {
                _log.Error("Impossible to get the device type names. An Exception occur: " + ex.ToString());
            }
            return ret;
        }

        public DevicesDefinitions GetServiceDefinitions(string s_device_type, string s_protocol_type)
        {
            DevicesDefinitions res = null;
            try
            {
                if (_concentrator != null)
                {
                    res = _concentrator.GetServiceDefinitions(s_device_type, s_protocol_type);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Impossible to get the services definitions for device type " + s_device_type + " and protocol type " + s_protocol_type +
                    ". An Exception occur: " + ex.ToString());
            }
            return res;
        }

        public ServiceDefinitions GetCommonServicesDefinitions()
        {
            ServiceDefinitions res = null;
            try
            {
                if (_concentrator != null)
                {
                    res = _concentrator.GetCommonServicesDefinitions();
                }
            }
            catch (Exception ex)
            {
                // Passes the exception as the second argument of the logger's Error call, so it is
                // logged with its stack trace.
                _log.Error("Impossible to get the common services definitions:{0}", ex);
            }
            return res;
        }

        public ConfigurationDescription GetDeviceCfgDescription(string s_device_type)
        {
            ConfigurationDescription res = null;
            try
            {
                if (_concentrator != null)
                {
                    res = _concentrator.GetDeviceCfgDescription(s_device_type);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Impossible to get the cfg sections for device type " + s_device_type + ". An Exception occur: " + ex.ToString());
            }
            return res;
        }
        #endregion

        #region Service

        /// <summary>
        /// Explicit implementations for the IConcWCFService contract; they call the public methods
        /// so both contracts share one behaviour.
        /// </summary>
        bool IConcWCFService.AddDevice(DeviceConfig device_config)
        {
            return AddDevice(device_config);
        }
        bool IConcWCFService.RemoveDevice(string s_device_name)
        {
            return RemoveDevice(s_device_name);
        }
        bool IConcWCFService.UpdateDeviceConfiguration(string s_device_name, DeviceConfig device_config)
        {
            return UpdateDeviceConfiguration(s_device_name, device_config);
        }
        DeviceConfig IConcWCFService.GetNewDeviceCfg(string s_device_name, string s_device_type)
        {
            return GetNewDeviceCfg(s_device_name, s_device_type);
        }
        DeviceConfig IConcWCFService.GetDeviceCfg(string s_device_name)
        {
            return GetDeviceCfg(s_device_name);
        }


        #endregion


        #region Service

        /// <summary>
        /// Returns false on error; the exception is logged with the service name taken from the
        /// configuration.
        /// </summary>
        public bool AddService(ServiceConfigurationDto serviceCfg)
        {
            bool res = false;

            try
            {
                if (_concentrator != null)
                {
                    res = _concentrator.AddService(serviceCfg);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Impossible to add the service " + serviceCfg.ServiceName + " . An Exception occur: " + ex.ToString());
            }

            return res;
        }

        /// <summary>
        /// Like RemoveDevice, it defaults to true, so an unknown device name is reported as
        /// success; serviceIndex is passed through to pick among services of the same name.
        /// </summary>
        public bool RemoveService(string deviceName, string serviceName, int serviceIndex)
        {
            bool res = true;
            try
            {
                if (_concentrator != null &&
                   Concentrator.SingDevices.SingDevices.Instance.GetDeviceByName(deviceName) != null)
                {
                    res = _concentrator.RemoveService(deviceName, serviceName, serviceIndex);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Impossible to remove the service " + serviceName + " . An Exception occur: " + ex.ToString());
            }
            return res;
        }


        #endregion

        #region Ip

        /// <summary>
        /// Reachable only through IConcWCFService; returns TimeSpan.Zero when stopped, otherwise
        /// whatever rate the concentrator reports.
        /// </summary>
        TimeSpan IConcWCFService.UpdateServiceRefreshRate(string deviceName, string serviceName, TimeSpan rate)
        {
            TimeSpan ret = TimeSpan.Zero;
            if (_concentrator != null)
            {
                ret = _concentrator.UpdateServiceRefreshRate(deviceName, serviceName, rate);
            }
            return ret;
        }
        #endregion

        #region Connection

        /// <summary>
        /// Called when a callback throws: the client is unregistered from every module that
        /// implements IClientTask and from the diagnostic manager, and every session entry holding
        /// that callback object is dropped.
        /// </summary>
        private void ClientConnectionLost(object client)
        {
            foreach (IClientTask module in SingManager.Instance.ModulesList.OfType<IClientTask>())
            {
                module.UnRegisterClient(client);
            }

            if (_diagnostic != null)
            {
                _diagnostic.UnRegisterClient(client);
            }

            // Compares callback references, then copies the matches before removing them so the
            // dictionary is not changed while it is being enumerated.
            foreach (var session in _callbacks.Where(item => item.Value == client).ToList())
            {
                _callbacks.TryRemove(session.Key, out _);
            }
        }
        #endregion

        #region Parameters

        /// <summary>
        /// Returns false when the concentrator has been released; otherwise the concentrator's own
        /// result is returned.
        /// </summary>
        public bool SetDeviceParameters(DeviceParameters request)
        {
            bool ret = false;
            if (_concentrator != null)
            {
                ret = _concentrator.SetDeviceParameters(request);
            }
            return ret;
        }
        #endregion

        #region Serial Port

        /// <summary>
        /// Both serial port queries dereference _concentrator directly, so they require a started
        /// service.
        /// </summary>
        public IList<string> GetComPortList()
        {
            return _concentrator.GetComPortList();
        }

        public IList<string> GetComPortListExtended()
        {
            return _concentrator.GetComPortListExtended();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposing runs the full Stop sequence: module stop hooks and the concentrator shutdown.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }
        #endregion
    }
}
