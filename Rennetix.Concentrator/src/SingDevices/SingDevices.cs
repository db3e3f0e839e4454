/*
 * Keeps one process-wide registry of live device objects built from a topology file and a
 * device-definitions file. It keeps that registry and the in-memory topology in step as devices
 * are added, updated and removed. LoadDeviceConfiguration reads both files and builds each device
 * by reflection from the assembly and class named by its definition. The add, update, remove and
 * parameter methods change m_DeviceList and m_ConcDevCfg.Topology together, then write the
 * topology back to the network file remembered at load. A single ReaderWriterLock guards both:
 * readers take the reader lock and mutators the writer lock, each with a one-minute timeout after
 * which the call returns a failure value. Within this class the *WithoutBackup helpers are called
 * only while the writer lock is held, and definition lookups are passed through to data-access
 * singletons.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

using log4net;

using Rennetix.Modules;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Manager;
using Rennetix.Services.Exception;

using Rennetix.DCSDataAccessLayer;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.DriverSerial;

namespace Rennetix.Concentrator.SingDevices
{
    public class SingDevices
    {
        /// <summary>
        /// Name of the public static, argument-less method that GetNewDeviceCfg invokes by
        /// reflection on a device class to obtain a blank DeviceConfig for it.
        /// </summary>
        public const string XML_GET_DEV_CONFIG_METHOD = "GetEmptyDeviceConfig";
        /// <summary>
        /// Live device objects built from the topology. The add and remove paths change this list
        /// and m_ConcDevCfg.Topology.DevCfgList together, so a name found here normally has a
        /// config there too.
        /// </summary>
        private List<BaseDevice> m_DeviceList = new List<BaseDevice>();
        /// <summary>
        /// Holds the device definitions (DevDefs) and the topology (DevCfgList and
        /// DevicesParameters). LoadDeviceConfiguration replaces it wholesale, and the mutators
        /// write it back with StoreConfiguration.
        /// </summary>
        private ConcentratorDeviceCfg m_ConcDevCfg = new ConcentratorDeviceCfg();
        private ILog m_Log = LogManager.GetLogger(typeof(SingDevices));
        /// <summary>
        /// Separate named logger for configuration events such as loads, adds, updates and
        /// removals; m_Log takes the other messages.
        /// </summary>
        private ILog _loggerConfiguration = LogManager.GetLogger("Ixvetia.DCS.Configuration");
        /// <summary>
        /// Timeout in milliseconds for both reader and writer lock requests; 60000 ms is one
        /// minute.
        /// </summary>
        protected const int MAX_WAIT_MUTEX = 60000;
        private Mutex m_mutex = new Mutex();

        /// <summary>
        /// Set by LoadDeviceConfiguration and used as the target of every StoreConfiguration call,
        /// so it stays null until a load has run.
        /// </summary>
        private string m_Network_fileName;
        private string m_DeviceDef_fileName;

        /// <summary>
        /// Guards m_DeviceList and m_ConcDevCfg. ReaderWriterLock lets the thread holding the
        /// writer lock take the writer lock again or take the reader lock. That is what allows
        /// CreateNewDevice to read Devices, and UpdateDeviceConfiguration to call AddDevice, while
        /// a writer section is open. Each successful acquire needs exactly one matching release.
        /// </summary>
        ReaderWriterLock rwl = new ReaderWriterLock();

        /// <summary>
        /// Takes the reader lock, waiting up to MAX_WAIT_MUTEX. ReaderWriterLock signals a timeout
        /// with ApplicationException, which is logged and turned into false. Callers call
        /// ReleaseLock only after a true result.
        /// </summary>
        public bool WaitAndLock()
        {
            var ret = true;
            try
            {
                rwl.AcquireReaderLock(MAX_WAIT_MUTEX);
            }
            catch (ApplicationException HaveMutexException)
            {
                m_Log.Error(nameof(WaitAndLock), HaveMutexException);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Must follow a successful WaitAndLock on the same thread; ReaderWriterLock throws when a
        /// thread releases a lock it does not hold.
        /// </summary>
        public void ReleaseLock()
        {
            rwl.ReleaseReaderLock();
        }

        /// <summary>
        /// Writer counterpart of WaitAndLock with the same timeout. A timeout returns false without
        /// logging, so each caller writes its own message.
        /// </summary>
        protected bool WriterWaitAndLock()
        {
            var ret = true;
            try
            {
                rwl.AcquireWriterLock(MAX_WAIT_MUTEX);
            }
            catch (ApplicationException)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Pairs with a successful WriterWaitAndLock on the same thread; each nested acquire needs
        /// its own release.
        /// </summary>
        protected void WriterReleaseLock()
        {
            rwl.ReleaseWriterLock();
        }

        /// <summary>
        /// Flattens the DevType of every definition in every loaded device type. The query is
        /// deferred and runs without the lock when the caller enumerates it.
        /// </summary>
        public IEnumerable<string> SupportedDevicesTypesList
        {
            get
            {
                return m_ConcDevCfg.DevDefs.DeviceTypes.SelectMany(x => x.DeviceDefinitions).Select(e => e.DevType);
            }
        }

        /// <summary>
        /// Returns a copy of m_DeviceList taken under the reader lock, so callers can enumerate it
        /// while devices are added or removed. When the lock times out it returns null rather than
        /// an empty collection.
        /// </summary>
        public ReadOnlyCollection<BaseDevice> Devices
        {
            get
            {
                ReadOnlyCollection<BaseDevice> listResult = null;
                if (WaitAndLock())
                {
                    try
                    {
                        listResult = m_DeviceList.ToList().AsReadOnly();
                    }
                    finally
                    {
                        ReleaseLock();
                    }
                }
                else
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to get the Devices. Problem to get the mutex");
                }

                return listResult;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on Name that returns the first match or null and logs a
        /// miss. It takes no lock itself; AddService and RemoveService call it while holding the
        /// writer lock.
        /// </summary>
        public BaseDevice GetDeviceByName(string s_device_id)
        {
            BaseDevice return_device = m_DeviceList.Find(d => d.Name == s_device_id);
            if (return_device == null)
            {
                m_Log.ErrorFormat("Unable to find the device {0}", s_device_id);
            }

            return return_device;
        }


        /// <summary>
        /// Passes through to the data-access Devices singleton. The namespace-qualified name is
        /// needed because this class's own Devices property would otherwise be resolved instead. A
        /// null result is logged and returned.
        /// </summary>
        public DevicesDefinitions GetDeviceDefinitions(string deviceType, string protocolType)
        {            
            var deviceDefinitions = DCSDataAccessLayer.Devices.GetInstance().GetDeviceDefinitions(deviceType, protocolType);

            if (deviceDefinitions == null)
            {
                m_Log.ErrorFormat("Unable to find definitions for the device type {0} and the protocol {1}", deviceType, protocolType);
            }

            return deviceDefinitions;
        }

        public IList<string> GetDeviceTypeNames()
        {
            return DCSDataAccessLayer.Devices.GetInstance().GetDeviceTypeNames();
        }

        /// <summary>
        /// Asks the DeviceServices singleton for the service definitions of a device type and
        /// protocol pair. They come back as DevicesDefinitions, and a null result is logged and
        /// returned.
        /// </summary>
        public DevicesDefinitions GetServiceDefinitions(string s_device_type, string s_protocol_type)
        {            
            var serviceDefinitions = DeviceServices.GetInstance().GetServiceDefinitions(s_device_type, s_protocol_type);
            if (serviceDefinitions == null)
            {
                m_Log.ErrorFormat("Unable to find the device type {0} and protocol type {1}", s_device_type, s_protocol_type);
            }

            return serviceDefinitions;
        }

        /// <summary>
        /// Definitions shared by all devices; a null result is logged and passed on.
        /// </summary>
        public ServiceDefinitions GetCommonServicesDefinitions()
        {            
            var result = CommonServices.GetInstance().GetCommonServicesDefinitions();

            if (result == null)
            {
                m_Log.ErrorFormat("Unable to find the common service definition");
            }
            return result;
        }

        /// <summary>
        /// Fetches definitions for the type with a null protocol, then takes the first device type
        /// whose Name equals the requested type. The null-conditional chain gives null when the
        /// lookup returns nothing, the type is absent or it has no description. All three cases
        /// produce the same log line.
        /// </summary>
        public ConfigurationDescription GetDeviceCfgDiscription(string s_device_type)
        {
            var devDef = DCSDataAccessLayer.Devices.GetInstance().GetDeviceDefinitions(s_device_type, null);

            var desc = devDef?.DeviceTypes.FirstOrDefault(p => p.Name == s_device_type)?.DeviceConfigurationDescription;
            if (desc == null)
            {
                m_Log.ErrorFormat("Unable to find the device type {0} ", s_device_type);
            }

            return desc;
        }

        /// <summary>
        /// Looks up a service on an already resolved device under the reader lock, so the device
        /// list cannot change mid-lookup. Returns null when device is null or the lock times out,
        /// otherwise whatever FindService returns.
        /// </summary>
        internal IService GetService(Rennetix.Device.BaseDevice device,  string serviceName, object param = null)
        {
            IService retService = null;
            if (device != null)
            {
                if (WaitAndLock())
                {
                    try
                    {
                        retService = device.FindService(serviceName, param, true);
                    }
                    finally
                    {
                        ReleaseLock();
                    }
                }
                else
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                        "Impossible to Get Service. Device name: {0}. Problem to get the mutex", device.Name);
                }
            }
            else
            {
                m_Log.ErrorFormat("Unable to found the device");
            }
            return retService;
        }

        /// <summary>
        /// Resolves the name without the lock, then defers to the overload above. An unknown name
        /// reaches that overload as a null device, so the miss is logged twice, once in each
        /// method.
        /// </summary>
        public IService GetService(string device_name, string serviceName, object param = null)
        {
            var device = GetDeviceByName(device_name);

            return GetService(device,  serviceName, param);
        }

 

        /// <summary>
        /// Created on the first read of Instance and reused afterwards.
        /// </summary>
        static SingDevices m_Instance = null;
        public static SingDevices Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new SingDevices();
                return m_Instance;
            }
        }

        /// <summary>
        /// Empties both the live list and the loaded configuration under the writer lock. Devices
        /// are only dropped from the list: unlike RemoveDeviceWithoutBackup, this makes no
        /// Disconnect, UnloadServices or driver group call. The count is logged before the lock is
        /// taken, so it can differ from what is actually cleared.
        /// </summary>
        public void ClearDeviceList()
        {
            _loggerConfiguration.Info($"Clear device list::Count={m_DeviceList.Count}");
            if (WriterWaitAndLock())
            {
                try
                {
                    m_DeviceList.Clear();
                    m_ConcDevCfg.Clear();
                }
                finally
                {
                    WriterReleaseLock();
                }
            }
            else
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                    "Impossible to Clear DeviceList. Problem to get the mutex");
            }
        }

        /// <summary>
        /// Loads both files and builds every device they describe. The file names are stored first,
        /// so later saves go to networkFileName even if the load then fails. Only the definitions
        /// file is checked for existence; when it is missing a ConcCfgException is thrown and
        /// nothing is loaded. m_DeviceList is not cleared here, so devices from an earlier load
        /// remain unless ClearDeviceList ran first.
        /// </summary>
        public void LoadDeviceConfiguration(string networkFileName, string deviceDefFileName)
        {
            _loggerConfiguration.Info("Load devices configuration");
            BaseDevice newDevice = null;

            this.m_Network_fileName = networkFileName;
            this.m_DeviceDef_fileName = deviceDefFileName;

            if (File.Exists(deviceDefFileName))
            {
                if (WriterWaitAndLock())
                {
                    var sw = System.Diagnostics.Stopwatch.StartNew();
                    try
                    {

                        // Replaces the whole configuration object; the definitions and topology in
                        // use before are dropped.
                        m_ConcDevCfg = ConcentratorDeviceCfg.Deserialize(networkFileName, deviceDefFileName);

                        // Creation order is device types by Name, then each type's definitions in
                        // stored order, then the configs of that definition. OrderBy is stable, so
                        // configs sharing a TypeName keep their file order. A config whose
                        // TypeName matches no definition is never created and is not reported.
                        var deviceTypes = m_ConcDevCfg.DevDefs.DeviceTypes.OrderBy(dt => dt.Name);
                        var devices = m_ConcDevCfg.Topology.DevCfgList.OrderBy(dc => dc.TypeName).ToList();

                        _loggerConfiguration.Info($"Begin loading devices::Count={devices.Count}");
                        foreach (var type in deviceTypes)
                        {
                            foreach (var devDef in type.DeviceDefinitions)
                            {
                                var devList = devices.Where(dev => dev.TypeName == devDef.DevType);
                                foreach (var device in devList)
                                {
                                    // Parameters are matched to the config by a DeviceId equal to
                                    // the device Name. The first match wins, and a missing entry
                                    // gives null parameters.
                                    var parameters = m_ConcDevCfg.Topology.DevicesParameters.FirstOrDefault(param=>param.DeviceId == device.Name);
                                    _loggerConfiguration.Info($"Load device::{device.Name}-{device.TypeName}-{device.DriverConfig.GetDriverId()}-{device.ProtoConfig}");
                                    // A failed creation returns null and is logged inside
                                    // CreateNewDevice, and the loop continues with the next
                                    // config.
                                    newDevice = CreateNewDevice(type, devDef, device, parameters);
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // An exception escaping the loop ends the load at that point. Devices
                        // created before it stay in m_DeviceList, and if deserialization had
                        // already succeeded the new m_ConcDevCfg stays in place.
                        _loggerConfiguration.Error($"Unable to load devices configuration::Exception={exc}");
                    }
                    finally
                    {
                        _loggerConfiguration.Info($"End loading devices::Elapsed seconds={sw.Elapsed.TotalSeconds}");
                        WriterReleaseLock();
                    }
                }
                else
                {
                    // On a lock timeout nothing is loaded, although the file names above were
                    // already stored.
                    _loggerConfiguration.Error($"Unable to load devices Configuration::Write lock error::File={networkFileName}");
                }
            }
            else
            {
                _loggerConfiguration.Error($"Unable to find the network definition file::File={deviceDefFileName}");
                throw new ConcCfgException("Network or DevicesDefinitions file not found");
            }
        }

        /// <summary>
        /// Builds one device object by reflection and registers it; callers hold the writer lock.
        /// DevClass is looked up, ignoring case, in the assembly that AssemblyManager returns for
        /// DevAssemblyPath, and its public constructor is called with the DeviceConfig as the only
        /// argument. A class that is not a BaseDevice yields null through the as cast. Returns null
        /// when any step before the instance exists fails. An exception thrown after creation, for
        /// instance by LoadServices, is logged and the built instance is still returned, possibly
        /// already in m_DeviceList.
        /// </summary>
        protected BaseDevice CreateNewDevice(DeviceType devType, DeviceDefinition devDef, Rennetix.Device.DeviceConfig devCfg, DeviceParameters parameters)
        {
            BaseDevice newDevice = null;

            try
            {
                if (devDef != null)
                {
                    var createParms = new object[] { devCfg };
                    var devAssembly = AssemblyManager.Instance.GetAssembly(devDef.DevAssemblyPath);
                    if (devAssembly != null)
                    {
                        newDevice = devAssembly.CreateInstance(
                        devDef.DevClass, true, System.Reflection.BindingFlags.Default, null, createParms, CultureInfo.InvariantCulture, null
                        ) as BaseDevice;

                        if (newDevice != null)
                        {
                            // Name, TypeName and DisplayName are all copied from the config, so a
                            // fresh device's DisplayName equals its Name.
                            newDevice.Parameters = parameters;
                            newDevice.Name = devCfg.Name;
                            newDevice.TypeName = devCfg.TypeName;
                            newDevice.DisplayName = devCfg.Name;
                            newDevice.ServiceDescriptionFile = devDef.DevServicesDescriptionFile;

                            // Without a device type the device is still registered, only with no
                            // alarm or state lists assigned.
                            if (devType != null)
                            {
                                newDevice.AlarmsAvailable = devType.DeviceAlarms;
                                newDevice.StatesAvailable = devType.DeviceStates;
                            }
                            else
                            {
                                _loggerConfiguration.Error($"Unable to create device::Unknown device type information::Name={devCfg.Name}");
                            }

                            // The device joins the list before LoadServices runs, so the snapshot
                            // passed to it includes the new device itself. Devices takes the
                            // reader lock, which the writer-holding caller may take again.
                            m_DeviceList.Add(newDevice);
                            newDevice.LoadServices(Devices.ToList());
                        }
                    }
                    else
                    {
                        _loggerConfiguration.Error($"Unable to create device::Unknown assembly path::Name={devCfg.Name}::AssemblyPath={devDef.DevClass}");
                    }
                }
                else
                {
                    _loggerConfiguration.Error($"Unable to create device::Unknown device type::Name={devCfg.Name}");
                }
            }
            catch (MissingMethodException mme)
            {
                // Raised by CreateInstance when DevClass has no matching public constructor taking
                // the DeviceConfig; no device is created.
                m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                    "Method GetEmptyDeviceConfig not found. exception: {0} , InnerException: {1} ", mme.ToString(),
                    mme.InnerException?.ToString());
            }
            catch (Exception e)
            {
                _loggerConfiguration.Error($"Unable to create device::Exeption={e.Message}::Name={devCfg.Name}::Details={e}");
            }

            return newDevice;
        }

        /// <summary>
        /// Adds a device from a config without parameters and, on success, writes the topology to
        /// the network file. The reentrant writer lock matters here because
        /// UpdateDeviceConfiguration calls this while already holding it. A config whose name
        /// already exists is handled as an update by AddDeviceWithoutBackup, so this can return
        /// true in that case too. An exception from StoreConfiguration propagates after the lock is
        /// released.
        /// </summary>
        public bool AddDevice(DeviceConfig deviceConfig)
        {
            var result = false;
            _loggerConfiguration.Info($"Add device::{deviceConfig}");

            if (WriterWaitAndLock())
            {
                try
                {
                    if (AddDeviceWithoutBackup(deviceConfig, null))
                    {
                        m_ConcDevCfg.StoreConfiguration(this.m_Network_fileName);
                        result = true;
                    }
                    else
                    {
                        _loggerConfiguration.Error($"Unable to add device::backup error::Name={deviceConfig.Name}");
                    }
                }
                finally
                {
                    WriterReleaseLock();
                }
            }
            else
            {
                _loggerConfiguration.Error($"Unable to add device::Write lock error::Name={deviceConfig.Name}");
            }

            _loggerConfiguration.Info($"Add device done::Device={deviceConfig.Name}::Result={result}");
            return result;
        }

        /// <summary>
        /// Replaces a device's stored parameters and saves the topology. Returns false when the
        /// lock times out or the request has an empty DeviceId.
        /// </summary>
        internal bool UpdateDeviceParameters(DeviceParameters request)
        {
            var result = false;
            if (WriterWaitAndLock())
            {
                try
                {
                    if (UpdateDeviceParametersWithoutBackup(request))
                    {
                        this.m_ConcDevCfg.StoreConfiguration(this.m_Network_fileName);
                        result = true;
                    }
                    else
                    {
                        m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                            "Impossible to update the device parameters ({0}). Problem in AddDeviceWithoutBackup method", request.DeviceId);
                    }
                }
                finally
                {
                    WriterReleaseLock();
                }
            }
            else
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                    "Impossible to update the device parameters ({0}). Problem to get the mutex", request.DeviceId);
            }

            return result;
        }

        /// <summary>
        /// Removes the first stored entry for the DeviceId and adds the new one only if the
        /// topology has a config with that name. It also updates a live device's Parameters. It
        /// returns true whenever the id is non-empty, even when nothing was stored: for DeviceId
        /// "X" with no config named X, an old X entry is deleted, nothing is added and the result
        /// is still true.
        /// </summary>
        private bool UpdateDeviceParametersWithoutBackup(DeviceParameters parameters)
        {
            bool retval = false;
            var topology = m_ConcDevCfg.Topology;
            if (parameters != null && !string.IsNullOrEmpty(parameters.DeviceId))
            {
                var param1 = topology.DevicesParameters.FirstOrDefault(param => param.DeviceId == parameters.DeviceId);
                if (param1 != null)
                {
                    topology.DevicesParameters.Remove(param1);
                }
                
                if (topology.DevCfgList.Any(config => config.Name == parameters.DeviceId))
                {
                    topology.DevicesParameters.Add(parameters);
                }

                var device = this.m_DeviceList.FirstOrDefault(item => item.Name == parameters.DeviceId);
                if (device != null)
                {
                    device.Parameters = parameters;
                }

                retval = true;
            }

            return retval;
        }

        /// <summary>
        /// Drops the first parameter entry whose DeviceId matches, and parameters must not be null.
        /// Only one entry is removed, so any duplicates remain.
        /// </summary>
        private void RemoveParameters(DeviceParameters parameters)
        {
            var topology = m_ConcDevCfg.Topology;
            var param1 = topology.DevicesParameters.FirstOrDefault(param => param.DeviceId == parameters.DeviceId);
            if (param1 != null)
            {
                topology.DevicesParameters.Remove(param1);
            }
        }

        /// <summary>
        /// Does the in-memory part of adding a device; callers in this class hold the writer lock
        /// and save afterwards. A new name needs a definition whose DevType equals the config's
        /// TypeName, and the first such definition across all device types is used. The config and
        /// optional parameters join the topology only after CreateNewDevice succeeded, so a failed
        /// build leaves the topology as it was. An existing name is routed to an update instead.
        /// </summary>
        protected bool AddDeviceWithoutBackup(Rennetix.Device.DeviceConfig device_config, DeviceParameters deviceParameters)
        {
            bool return_value = false;
            DeviceDefinition devDef = null;
            DeviceType devType = null;
            if (!string.IsNullOrEmpty(device_config.Name))
            {
                if (!m_ConcDevCfg.Topology.DevCfgList.Any(dev => dev.Name == device_config.Name))
                {                    
                    devDef = m_ConcDevCfg.DevDefs.DeviceTypes.SelectMany(d => d.DeviceDefinitions).FirstOrDefault(dev => dev.DevType == device_config.TypeName);
                    if (devDef != null)
                    {
                        // Finds the device type that owns the chosen definition, so
                        // CreateNewDevice can copy its alarm and state lists.
                        devType = m_ConcDevCfg.DevDefs.DeviceTypes.FirstOrDefault(dt => dt.DeviceDefinitions.FirstOrDefault(dd => dd.DevType == devDef.DevType) != null);

                        var newDevice = CreateNewDevice(devType, devDef, device_config, deviceParameters);
                        if (newDevice != null)
                        {
                            // The list keeps a reference to this config object, so later changes
                            // made through that same reference show in the topology.
                            m_ConcDevCfg.Topology.DevCfgList.Add(device_config);
                            if (deviceParameters != null)
                            {
                                this.m_ConcDevCfg.Topology.DevicesParameters.Add(deviceParameters);
                            }


                            return_value = true;
                        }
                        else
                        {
                            m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                                "Impossible to Create New Device {0} {1}", device_config.Name, device_config.TypeName);
                        }
                    }
                    else
                    {
                        m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                            "Impossible to Create New Device({0}). There is no DeviceDefinition corresponding to the type: {1}",
                            device_config.Name, device_config.TypeName);
                    }
                }
                else
                {
                     // The name already exists, so the call becomes an update, which returns
                     // true even when the update fails.
                     m_Log.InfoFormat(CultureInfo.InvariantCulture,
                        "Device {0} already in topology. Update the configuration.", device_config.Name);

                    if (!m_DeviceList.Any(dev => dev.Name == device_config.Name))
                    {
                        // The config is in the topology but no device was built from it. The
                        // entry is taken out so the new-device branch runs, and it is put back
                        // when the build fails again.
                        var staleConfig = m_ConcDevCfg.Topology.DevCfgList.FirstOrDefault(dev => dev.Name == device_config.Name);
                        m_ConcDevCfg.Topology.DevCfgList.Remove(staleConfig);
                        // Only the first matching entry was taken out. If the name appeared twice,
                        // the nested call lands in this branch again and removes the next entry,
                        // adding one level of recursion per duplicate.
                        return_value = AddDeviceWithoutBackup(device_config, deviceParameters);
                        if (!return_value)
                        {
                            m_ConcDevCfg.Topology.DevCfgList.Add(staleConfig);
                        }
                    }
                    else
                    {
                        // Goes through the public update, which removes and re-adds the device
                        // under the reentrant writer lock and saves the topology itself on
                        // success. The nested re-add may store the old device's parameters, so
                        // RemoveParameters drops that entry before the given one is added, leaving
                        // one entry for the device. The rebuilt device object keeps the parameters
                        // it took from the old device.
                        if (UpdateDeviceConfiguration(device_config.Name, device_config))
                        {
                            if (deviceParameters != null)
                            {
                                RemoveParameters(deviceParameters);
                                m_ConcDevCfg.Topology.DevicesParameters.Add(deviceParameters);
                            }
                        }

                        return_value = true;
                    }
                }
            }
            else
            {
                m_Log.ErrorFormat("Impossible to Create New Device({0}). Device name is not good",
                     device_config.Name);
            }

            return return_value;
        }

        /// <summary>
        /// Removes a device for good and saves the topology. The lookup uses the reader-locked
        /// Devices snapshot and matches on DeviceConfig.Name, while the removal matches on Name.
        /// That reader lock is already released when the writer lock is requested. A name that is
        /// not found counts as already removed and returns true without saving.
        /// </summary>
        public bool RemoveDevice(string deviceName)
        {
            bool return_value = false;
            var device = this.Devices.FirstOrDefault(item => item.DeviceConfig.Name == deviceName);
            if (device == null)
            {
                _loggerConfiguration.Warn($"Remove device::Unable to find the device::Name={deviceName}");
                return_value = true;
            }
            else
            {
                _loggerConfiguration.Info($"Remove device::{device?.DeviceConfig}");

                if (WriterWaitAndLock())
                {
                    try
                    {
                        if (RemoveDeviceWithoutBackup(deviceName, true))
                        {
                            m_ConcDevCfg.StoreConfiguration(m_Network_fileName);
                            return_value = true;
                        }
                        else
                        {
                            _loggerConfiguration.Error($"Unable to remove device::Backup error::Name={deviceName}");
                        }
                    }
                    finally
                    {
                        WriterReleaseLock();
                    }
                }
                else
                {
                    _loggerConfiguration.Error($"Unable to remove device::Write lock error::Name={deviceName}");
                }
            }

            _loggerConfiguration.Info($"Remove device done::Name={deviceName}::Result={return_value}");
            return return_value;
        }

        /// <summary>
        /// Resolves the first live device with that Name; returns false and logs when none exists.
        /// </summary>
        protected bool RemoveDeviceWithoutBackup(string s_device_name, bool permanent)
        {
            bool return_value = false;
            var deviceToRemove = m_DeviceList.FirstOrDefault(dev => dev.Name == s_device_name);
            if (deviceToRemove != null)
            {
                return_value = RemoveDeviceWithoutBackup(deviceToRemove, permanent);
            }
            else
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                    "Impossible to remove null device {0}", s_device_name);
            }

            return return_value;
        }

        /// <summary>
        /// Tears a device down and takes it out of both the live list and the topology. An
        /// IOException from Disconnect is logged and teardown continues, while other exceptions
        /// escape. UnloadServices gets the permanently flag: true from RemoveDevice, false from an
        /// update that rebuilds the device. The result reflects only the live-list removal; a
        /// missing topology config or parameter entry is logged or ignored without changing it.
        /// </summary>
        protected bool RemoveDeviceWithoutBackup(BaseDevice deviceToRemove, bool permanently)
        {
            bool return_value = false;

            if (deviceToRemove != null)
            {
                try
                {

                    deviceToRemove.Disconnect();
                }
                catch (IOException exc)
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture, exc.Message);
                }

                deviceToRemove.UnloadServices(permanently);
                deviceToRemove.DriverGroupByKey.OneLessDeviceForThisDriver();

                return_value = m_DeviceList.Remove(deviceToRemove);

                var devToDel = m_ConcDevCfg.Topology.DevCfgList.FirstOrDefault(dev => dev.Name == deviceToRemove.Name);
                if (devToDel != null)
                {
                    if (!m_ConcDevCfg.Topology.DevCfgList.Remove(devToDel))
                    {
                        m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                            "Impossible to remove device configuration from the topology file {0}", deviceToRemove.Name);
                    }
                }
                else
                {
                    m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                        "Impossible to remove device from the topology file {0}, because he doesdn't exist!", deviceToRemove.Name);
                }

                // Parameters leave with the config; an update that rebuilds the device passes the
                // old Parameters object back in so they are stored again.
                var param = m_ConcDevCfg.Topology.DevicesParameters.FirstOrDefault(par => par.DeviceId == deviceToRemove.Name);
                if (param != null)
                {
                    m_ConcDevCfg.Topology.DevicesParameters.Remove(param);
                }
            }
            else
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture, "Impossible to remove null device");
            }

            return return_value;
        }

        /// <summary>
        /// Applies a new config to a named device by rebuilding it, or adds the config when no live
        /// device has that name. deviceConfig.Name may differ from deviceName, which renames the
        /// device. When old and new drivers are both serial and HaveSameConfigurationThan reports a
        /// difference, other serial devices already on the new port are rebuilt with the new driver
        /// config first. Example: A and B on COM3 and A gets changed settings on COM3, so B is
        /// rebuilt with A's new driver config and then A. If A instead moves to COM4, devices on
        /// COM4 are rebuilt, not B.
        /// </summary>
        public bool UpdateDeviceConfiguration(string deviceName, DeviceConfig deviceConfig)                
        {
            bool return_value = false;
            var currentDevice = this.m_DeviceList.FirstOrDefault(dev => dev.Name == deviceName);
            _loggerConfiguration.Info($"Update device::Name={deviceName}::New configuration=[{deviceConfig}]::Current configuration=[{currentDevice}]");

            if (currentDevice != null)
            {
                if (currentDevice.DeviceConfig.DriverConfig is DriverSerialCfg
                    && deviceConfig.DriverConfig is DriverSerialCfg)
                {
                    var newDriverConfig = deviceConfig.DriverConfig as DriverSerialCfg;
                    var currentDriverConfig = currentDevice.DeviceConfig.DriverConfig as DriverSerialCfg;
                    if (!currentDriverConfig.HaveSameConfigurationThan(newDriverConfig))
                    {
                        var devicesUsingDrivers = this.m_DeviceList
                                                    .Where(dev => dev.Name != deviceName
                                                            && dev.DeviceConfig.DriverConfig is DriverSerialCfg
                                                            && (dev.DeviceConfig.DriverConfig as DriverSerialCfg).Port == newDriverConfig.Port).ToList();
                        foreach (var dev in devicesUsingDrivers)
                        {
                            // The sibling keeps its own name and type; only its driver config is
                            // replaced with the new one before it is rebuilt.
                            var tmp_config = dev.DeviceConfig;
                            tmp_config.DriverConfig = deviceConfig.DriverConfig;
                            if (!UpdateDeviceConfiguration(dev, tmp_config))
                            {
                                _loggerConfiguration.Error($"Unable to update device::Name={deviceName}");
                            }
                        }
                    }
                }

                // This result is returned; failures while rebuilding siblings are only logged.
                return_value = UpdateDeviceConfiguration(currentDevice, deviceConfig);
            }
            else
            {
                // No live device with that name, so the config is added as new, which also saves
                // on success.
                return_value = AddDevice(deviceConfig);
            }

            _loggerConfiguration.Info($"Update device done::Name={deviceName}::Result={return_value}");
            return return_value;
        }

        /// <summary>
        /// Rebuilds one device under the writer lock: disconnect, non-permanent removal, then an
        /// add with the new config and the old parameters, saving on success. Disconnect is called
        /// here and again inside RemoveDeviceWithoutBackup, and an exception from this first call
        /// is not caught, leaving the device in place. If the add fails, the old config and
        /// parameters are added back without saving, and the result stays false.
        /// </summary>
        private bool UpdateDeviceConfiguration(BaseDevice device, DeviceConfig device_config)
        {
            bool b_retVal = false;

            if (WriterWaitAndLock())
            {
                try
                {
                    var currentDevice = m_DeviceList.FirstOrDefault(dev => dev.Name == device.Name);

                    if (currentDevice != null)
                    {
                        currentDevice.Disconnect();

                        if (RemoveDeviceWithoutBackup(currentDevice.Name, false))
                        {
                            // Parameters follow the device under its new name; otherwise a rename
                            // would leave them keyed to the old one.
                            if (currentDevice.Parameters != null)
                            {
                                currentDevice.Parameters.DeviceId = device_config.Name;
                            }
                            if (AddDeviceWithoutBackup(device_config, currentDevice.Parameters))
                            {
                                m_ConcDevCfg.StoreConfiguration(this.m_Network_fileName);

                                b_retVal = true;
                            }
                            else
                            {
                                this.AddDeviceWithoutBackup(currentDevice.DeviceConfig, currentDevice.Parameters);
                            }
                        }
                        else
                        {
                            m_Log.DebugFormat(CultureInfo.InvariantCulture,
                                "Update problem: Impossible to remove this device");
                        }
                    }
                    else
                    {
                        // The device is no longer in the list once the lock is held, so the config
                        // is added as new, re-entering the writer lock through AddDevice.
                        b_retVal = this.AddDevice(device_config);
                    }
                }
                finally
                {
                    WriterReleaseLock();
                }
            }
            else
            {
                m_Log.DebugFormat(CultureInfo.InvariantCulture,
                    "Update problem: Impossible to get the mutex");
            }

            return b_retVal;
        }

        /// <summary>
        /// Produces a blank config for a device type without creating or registering a device. The
        /// first definition across all types whose DevType matches names the assembly and class.
        /// That class's public static method named by XML_GET_DEV_CONFIG_METHOD is invoked with no
        /// arguments, and its result gets the requested name and type. A missing static method
        /// raises MissingMethodException, which is caught outside the locked block after the lock
        /// is released, and the result is then null.
        /// </summary>
        public DeviceConfig GetNewDeviceCfg(string s_device_name, string s_device_type)
        {
            DeviceConfig newDevice_config = null;

            try
            {
                if (WaitAndLock())
                {
                    m_Log.InfoFormat(CultureInfo.InvariantCulture,
                        "Get new device : {0} - {1}", s_device_type, s_device_name);
                    try
                    {
                        if (!string.IsNullOrEmpty(s_device_name))
                        {
                            var devDef = m_ConcDevCfg.DevDefs.DeviceTypes.SelectMany(d => d.DeviceDefinitions).FirstOrDefault(d => d.DevType == s_device_type);
                            if (devDef != null)
                            {
                                var devAssembly = AssemblyManager.Instance.GetAssembly(devDef.DevAssemblyPath);
                                if (devAssembly != null)
                                {
                                    // Unlike CreateInstance in CreateNewDevice, this type lookup
                                    // by name is case-sensitive.
                                    var devDeviceType = devAssembly.GetType(devDef.DevClass);

                                    newDevice_config =
                                        devDeviceType.InvokeMember(XML_GET_DEV_CONFIG_METHOD,
                                            System.Reflection.BindingFlags.Static |
                                            System.Reflection.BindingFlags.Public |
                                            System.Reflection.BindingFlags.InvokeMethod, null, null,
                                            new object[] { }) as DeviceConfig;
                                    newDevice_config.Name = s_device_name;
                                    newDevice_config.TypeName = s_device_type;
                                }
                                else
                                {
                                    m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                                        "Impossible to get new device config, because AssemblyPath is unknown: {0}",
                                        devDef.DevAssemblyPath);
                                }
                            }
                            else
                            {
                                m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                                    "Impossible to get new device config, because the type is unknown");
                            }
                        }
                        else
                        {
                            m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                                "Impossible to get new device config, device name is blank or null");
                        }
                    }
                    finally
                    {
                        ReleaseLock();
                    }

                    m_Log.InfoFormat(CultureInfo.InvariantCulture,
                        "Result get new device : {0}", newDevice_config);
                }
                else
                {
                    m_Log.DebugFormat(CultureInfo.InvariantCulture,
                        "Impossible to get new device config: Impossible to get the mutex");
                }
            }
            catch (MissingMethodException mme)
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                    "Impossible to get new device config. Exception: {0}", mme.ToString());
            }
            return newDevice_config;
        }

        /// <summary>
        /// Returns the DeviceConfig of the first live device with that name, read under the reader
        /// lock. Returns null when no such device exists or the lock times out.
        /// </summary>
        public DeviceConfig GetDeviceCfg(string s_device_name)
        {
            DeviceConfig return_device_config = null;
            BaseDevice current_device = null;

            try
            {
                if (WaitAndLock())
                {
                    try
                    {
                        current_device = m_DeviceList.FirstOrDefault(dev => dev.Name == s_device_name);
                        if (current_device != null)
                        {
                            return_device_config = current_device.DeviceConfig;
                        }
                        else
                        {
                            m_Log.DebugFormat(CultureInfo.InvariantCulture,
                             "GetDeviceCfg problem: Impossible to get existing device config because there is no device with this name: {0}", s_device_name);
                        }
                    }
                    finally
                    {
                        ReleaseLock();
                    }

                }
                else
                {
                    m_Log.DebugFormat(CultureInfo.InvariantCulture,
                        "Impossible to get existing device config: Impossible to get the mutex");
                }
            }
            catch (MissingMethodException mme)
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                    "Impossible to get new device config. Exception: {0}", mme.ToString());
            }

            return return_device_config;
        }
        /// <summary>
        /// Adds a service described by the DTO to the named device under the writer lock. The
        /// result is true once device.AddService returns without throwing. An unknown device name
        /// gives false, with only GetDeviceByName's log line.
        /// </summary>
        public bool AddService(Rennetix.Protocol.ServiceConfigurationDto modbusServiceConfiguration)
        {
            var result = false;
            if (WriterWaitAndLock())
            {
                try
                {
                    if (modbusServiceConfiguration != null)
                    {
                        var device = GetDeviceByName(modbusServiceConfiguration.DeviceName);
                        if (device != null)
                        {
                            device.AddService(modbusServiceConfiguration);
                            m_Log.InfoFormat(CultureInfo.InvariantCulture, "Generic service added with success!");
                            result = true;
                        }
                    }
                    else
                    {
                        m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                            "Impossible to Create New Service generic.");
                    }
                }
                finally
                {
                    WriterReleaseLock();
                }
            }
            else
            {
                m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                    "Impossible to Create New Service generic.");
            }

            return result;
        }
        /// <summary>
        /// Removes a service by name and index from a device under the writer lock, and both ids
        /// must be non-empty. A found device yields true even when the service was not there, which
        /// is only logged. A lock timeout gives false with no log line.
        /// </summary>
        public bool RemoveService(string deviceId, string serviceName, int serviceIndex)
        {
            var returnValue = false;
            if (WriterWaitAndLock())
            {
                try
                {
                    if (!string.IsNullOrEmpty(serviceName) && !string.IsNullOrEmpty(deviceId))
                    {
                        var device = GetDeviceByName(deviceId);
                        if (device != null)
                        {
                            returnValue = true;
                            if (!device.RemoveService(serviceName, serviceIndex))
                            {
                                m_Log.InfoFormat(CultureInfo.InvariantCulture,
                                    "The generic service({0}) to remove is not found.", serviceName);
                            }
                        }
                        else
                        {
                            m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                                "Impossible to get the device.");
                        }
                    }
                    else
                    {
                        m_Log.ErrorFormat(CultureInfo.InvariantCulture,
                            "Impossible to remove the service generic.");
                    }
                }
                finally
                {
                    WriterReleaseLock();
                }
            }
            return returnValue;
        }

    }
}
