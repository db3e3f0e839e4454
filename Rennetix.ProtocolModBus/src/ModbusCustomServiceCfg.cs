/*
 * Keeps a device's user-defined Modbus services and the frames that group them, persists them to a
 * per-device XML file, and mirrors every change into the live device. Adding or removing a service
 * goes through the same steps: update the persisted service list, re-base the shared frame so its
 * start address is the lowest service address, push the frame to the frame manager, rebuild the
 * runtime service objects, and save the file. Service start addresses are stored relative to their
 * frame's start, while the DTOs carry absolute addresses. After any change to a service other than
 * the diagnostic polling one, the polling service is dropped and rebuilt from the first configured
 * service. Frame edits are serialized through an instance lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using NModbus;
using Rennetix.DCSDataAccessLayer;
using Rennetix.DCSDataAccessLayer.Serialization;
using Ixvetia.Framework.Extension;
using System.Xml.Linq;
using Rennetix.DCSDataAccessLayer.Model;
using log4net;
using System.Globalization;
using Rennetix.Services.Diagnostic;
using Rennetix.Services;
using Rennetix.Modules;
using Rennetix.Device;
using Rennetix.Protocol;
namespace Rennetix.ProtocolModBus
{
    /// <summary>
    /// Class dedicated for handling the configuration of Generic device
    /// </summary>
    [Serializable, XmlRoot("GenericModbusServicesDef")]
    public class ModbusCustomServiceCfg
    {
        #region Variables and Constants

        /// <summary>
        /// Prefix of the per-device file name; GetFileName appends an underscore, the trimmed
        /// device name and ".xml".
        /// </summary>
        private const string GENERIC_XML_FILENAME = "GenericModbusServicesDef";
        [XmlIgnore]
        private static ILog _logger = LogManager.GetLogger(typeof(ModbusCustomServiceCfg));
        /// <summary>
        /// Set by GetFileName (and so by loading or removing). StoreServiceConfig writes nothing
        /// while it is null or empty.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Receives frame additions, updates and removals and builds indexed frame names. It is
        /// only set by the constructor that takes it, so instances made by the parameterless
        /// constructor have none.
        /// </summary>
        private FrameManager _frameManager;
        /// <summary>
        /// Held while frame start addresses and lengths are rewritten, so two frame updates on this
        /// instance cannot interleave.
        /// </summary>
        private object _lock = new object();
        /// <summary>
        /// Service name used for the diagnostic polling service: the interface's type name,
        /// compared against service names to tell the polling service apart from user services.
        /// </summary>
        private string _diadPolling = typeof(IDiagPolling).Name;

        #endregion

        #region Properties

        /// <summary>
        /// Frame definitions, serialized under the "Frames" element; their StartAddr is absolute.
        /// </summary>
        [XmlElement(ElementName = "Frames")]
        public Frames Frames { get; set; } = new Frames();

        /// <summary>
        /// One entry per configured service, serialized as repeated "Service" elements.
        /// Config.StartAddress is relative to the start of the frame named in Config.FrameName.
        /// </summary>
        [XmlElement(ElementName = "Service")]
        public List<ServiceConfiguration> Services { get; set; } = new List<ServiceConfiguration>();

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ModbusCustomServiceCfg()
        {
        }

        /// <summary>
        /// Used at run time; the parameterless constructor exists for XML deserialization, which
        /// needs one.
        /// </summary>
        public ModbusCustomServiceCfg(FrameManager frameManager)
        {
            _frameManager = frameManager;
        }
        
        /// <summary>
        /// Fixes the file name for later saves, then, if that file exists, copies its frames and
        /// services into this instance. The deserialized object is a separate instance without a
        /// frame manager, so only its two lists are taken. A missing file or a null result leaves
        /// the current lists untouched.
        /// </summary>
        public void LoadConfigurationFile(string deviceName)
        {
            _fileName = GetFileName(deviceName);
            if (File.Exists(_fileName))
            {
                var config = CommonServiceDefinitionParser.Deserialize<ModbusCustomServiceCfg>(_fileName);
                if (config != null)
                {
                    Frames = config.Frames;
                    Services = config.Services;
                }
            }
        }

        /// <summary>
        /// Delete failures are logged rather than thrown. The file name is still updated, so a
        /// later StoreServiceConfig would recreate the file.
        /// </summary>
        internal void RemoveConfigurationFile(string deviceName)
        {
            try
            {
                _fileName = GetFileName(deviceName);
                if (System.IO.File.Exists(_fileName))
                {
                    System.IO.File.Delete(_fileName);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(string.Format("Unable to remove the file '{0}'", _fileName), ex);
            }
        }

        /// <summary>
        /// Also sets the stored file name as a side effect. Example: device " Pump1 " gives
        /// "GenericModbusServicesDef_Pump1.xml", a relative path resolved against the process's
        /// current directory.
        /// </summary>
        public string GetFileName(string deviceName)
        {
            _fileName = string.Format("{0}_{1}.xml", GENERIC_XML_FILENAME, deviceName.Trim());
            return _fileName;
        }

        #endregion

        #region Services management

        /// <summary>
        /// Adds or updates one user service and returns true only when at least one runtime service
        /// was created. The DTO is expected to be a ServiceConfigurationModbusDto carrying an
        /// absolute start address. The frame name is made index-specific first, so the comparison
        /// and lookups below use the indexed name.
        /// </summary>
        public bool AddService(ModBusDevice device, ServiceConfigurationDto serviceConfigurationDto)
        {
            bool success = false;

            var modbusServiceConfiguration = serviceConfigurationDto as ServiceConfigurationModbusDto;

            // Updating Indexed frame name
            modbusServiceConfiguration.FrameName = _frameManager.CreateIndexedFrameName(modbusServiceConfiguration.FrameName, serviceConfigurationDto.ServiceIndex);

            ushort serviceId = (ushort)ServiceIdDictionary.GetInstance().GetIdFromName(modbusServiceConfiguration.ServiceName);
            // An existing entry is matched by plain service name only.
            ServiceConfiguration currentServiceConfiguration = Services.Find(item => item.Config.ServiceName == modbusServiceConfiguration.ServiceName);
            ServiceConfig modifiedServiceConfig = ConvertToServiceConfig(modbusServiceConfiguration);

            // Moving a service to another frame is done as a full remove and then a fresh add, so
            // the old frame is re-based or deleted before the new one is touched.
            if (currentServiceConfiguration != null && modifiedServiceConfig.FrameName != currentServiceConfiguration.Config.FrameName)
            {
                // Frame name has been changed, So we need first to remove the Old
                this.RemoveService(device, serviceConfigurationDto.ServiceName);
                currentServiceConfiguration = null;
            }

            // variables in current services
            if (currentServiceConfiguration == null)
            {
                currentServiceConfiguration = new ServiceConfiguration();
                Services.Add(currentServiceConfiguration);
            }
            else if (currentServiceConfiguration.Equals(modifiedServiceConfig))
            { // nothing has changed
                // The stored entry already matches, so persistence, frame updates and runtime
                // rebuilding are all skipped and false is returned.
                currentServiceConfiguration = null;
            }

            if (currentServiceConfiguration != null)
            {
                // Update DB
                var oldTypeList = currentServiceConfiguration.Config.TypeList;
                
                // The new config replaces the old one but keeps its type list. A new entry gets a
                // one-element list with id 0 and the service name.
                currentServiceConfiguration.Config = modifiedServiceConfig;
                currentServiceConfiguration.Config.TypeList = oldTypeList == null ? CreateServiceConfigTypeList(device.Services, modifiedServiceConfig.ServiceName) : oldTypeList;
                
                // This converts modifiedServiceConfig.StartAddress from absolute to relative in
                // place, so it must run before the file is stored and before the entry is
                // serialized below.
                UpdateFrameWhenAddingService(device, modifiedServiceConfig, serviceConfigurationDto.ServiceIndex);
                StoreServiceConfig();

                // Update current service configuration
                string modifiedServiceConfigXml = CommonServiceDefinitionParser.Serialize<ServiceConfiguration>(currentServiceConfiguration);
                //parse xml to create modbus config.
                XElement element = XElement.Parse(modifiedServiceConfigXml);
                if (element != null)
                {
                    ServiceModBusFrameCfg newCfg = device.LoadServiceCfg(element) as ServiceModBusFrameCfg;
                    // The service list is reversed before the services are created, so they are
                    // built and added in the opposite order to the loaded list.
                    newCfg.ServiceList.Reverse();
                    foreach (string serviceName in newCfg.ServiceList)
                    {
                        var newService = ServiceFactory.Instance.CreateService(serviceName, newCfg, device.Protocol, device);
                        if (newService != null)
                        {
                            device.Services.AddService(newService);

                            // Update length of all services in frame
                            this.UpdateCustomFrameServicesLen(device.Services.Where(item => item.Cfg.FrameName == newService.Cfg.FrameName).ToList(), 0);

                            // at less one has been changed
                            success = true;
                        }
                    }
                }
                
                // Rebuilds the polling service after any change to a non-polling service; the name
                // check inside stops the recursion when the polling service itself is being added.
                UpdatePollingService(device, serviceConfigurationDto.ServiceName);

                Logs(device);
            }


            return success;
        }

        /// <summary>
        /// Removes the runtime service first, then the persisted entry. Frame re-basing, dictionary
        /// cleanup, length updates, saving and the polling rebuild happen only when a persisted
        /// entry was actually removed. Logging runs in every case.
        /// </summary>
        public bool RemoveService(ModBusDevice device, string serviceName)
        {
            bool bRtn = false;

            // find in services list with fully service name, then remove in configuration
            IService serviceToRemove = device.Services.FindService(serviceName);
            device.Services.RemoveService(serviceName);

            // Remove from configuration
            ServiceConfiguration serviceCfg = this.Services.Find(item => item.Config.ServiceName == serviceName);
            if (serviceCfg != null)
            {
                bRtn = this.Services.Remove(serviceCfg);
                if (bRtn)
                {
                    // update services to update its start address from frame map
                    UpdateFrameWhenRemovingService(device, serviceCfg.Config);

                    // Removing associate frame/services
                    RemoveServiceFromDicFrameToServices(serviceToRemove);

                    // Update length of all services in frame
                    this.UpdateCustomFrameServicesLen(device.Services.Where(item => item.Cfg.FrameName == serviceToRemove.Cfg.FrameName).ToList(), 0);

                    StoreServiceConfig();

                    // A configeration has been removed, so we can update polling service
                    UpdatePollingService(device, serviceName);
                }
            }

            Logs(device);

            return bRtn;
        }

        /// <summary>
        /// Dumps frames by name, then custom services. Because OrderBy is stable, services end up
        /// grouped by frame name and sorted by relative start address within each frame.
        /// </summary>
        private void Logs(ModBusDevice device)
        {
            #region Debug informations in log file
            _logger.Info("Frames");
            _frameManager.CurrentFrames.OrderBy(item => item.Name).ToList().ForEach(item => _logger.Info(string.Format("\tFrame={0}\t StartAddr={1}\t Length={2}", item.Name, item.StartAddr, item.Length)));

            _logger.Info("Services");
            device.Services.Values.Where(item => item.Cfg is ServiceModBusFrameCfgAG)
                .OrderBy(item => (item.Cfg as ServiceModBusFrameCfgAG).RelativeStartAddress)
                .OrderBy(item => item.Cfg.FrameName)
                .ForEach(item => _logger.Info(string.Format("\tFrame={0}\t Service={1}\t StartAddress={2}\t RelativeStartAddress={3} ", item.Cfg.FrameName, item.Cfg.FinalServiceName, (item.Cfg as ServiceModBusFrameCfgAG).StartAddress, (item.Cfg as ServiceModBusFrameCfg).RelativeStartAddress)));
            #endregion
        }

        /// <summary>
        /// Drops every entry with the same final service name from the list that the service's
        /// configuration keeps for its frame.
        /// </summary>
        private static void RemoveServiceFromDicFrameToServices(IService serviceToRemove)
        {
            var aux = (serviceToRemove.Cfg as ServiceModBusFrameCfgAG);
            (aux.DicFrameToServices[aux.Frame]).Remove(item => item.FinalServiceName == serviceToRemove.FinalServiceName);
        }

        /// <summary>
        /// Sets Len on every custom frame service in the list to the frame extent, which is the end
        /// of the service with the highest relative start address. Only services whose
        /// Compatibility is at most deviceVersion can be that last service; callers pass 0.
        /// Example: last service at relative 12 with relative length 2 gives Len 14. An empty list,
        /// or one with no qualifying service, changes nothing.
        /// </summary>
        private void UpdateCustomFrameServicesLen(List<IService> services, int deviceVersion)
        {
            // Here we are agree that Services frame contains only custom service

            // update last frame service len
            IService lastModbusService = services.Where(item => item.Cfg is ServiceModBusFrameCfgAG).Where(item => item.Cfg.Compatibility <= deviceVersion)
                .OrderByDescending(item => ((ServiceModBusFrameCfgAG)(item.Cfg)).RelativeStartAddress).FirstOrDefault();
            ServiceModBusFrameCfgAG serviceCfg = lastModbusService?.Cfg as ServiceModBusFrameCfgAG;
            if (serviceCfg != null)
            {
                var frameLen = (ushort)(serviceCfg.RelativeStartAddress + serviceCfg.RelativeLength);
                services.Where(item => item.Cfg is ServiceModBusFrameCfgAG).ForEach(item => (item.Cfg as ServiceModBusFrameCfgAG).Len = frameLen);
            }
        }

        /// <summary>
        /// The polling service always uses the first persisted service's config, so it is removed
        /// and re-added whenever a user service changes. RemoveService and AddService call back
        /// here with the polling name, and the name check ends that loop.
        /// </summary>
        private void UpdatePollingService(ModBusDevice device, string serviceName)
        {
            if (serviceName != this._diadPolling)
            {
                this.RemoveService(device, this._diadPolling);

                // After the polling entry is removed, the first remaining entry is taken. With no
                // services left, no polling service is recreated.
                ServiceConfiguration modifiedService = this.Services.FirstOrDefault();
                if(modifiedService != null)
                {
                    // The DTO built here carries the absolute start address, which AddService
                    // expects.
                    ServiceConfigurationModbusDto polling = this.ConvertToServiceConfigurationModbusDto(modifiedService.Config);

                    this.AddPollingService(device, polling);
                }
            }
        }
        
        /// <summary>
        /// Renames the copied DTO to the polling service name. It also strips the index from the
        /// frame name, because AddService indexes it again.
        /// </summary>
        private void AddPollingService(ModBusDevice device, ServiceConfigurationModbusDto modbusServiceConfiguration)
        {
            string indexedServiceName = device.Services.ExtractIndexedServiceName(modbusServiceConfiguration.ServiceName);
            modbusServiceConfiguration.ServiceName = _diadPolling;
            modbusServiceConfiguration.FrameName = device.Services.ExtractIndexedServiceName(modbusServiceConfiguration.FrameName);

            this.AddService(device, modbusServiceConfiguration);
        }
        
        /// <summary>
        /// Builds a single type entry with id 0 and the given service name; the services manager
        /// argument is not read.
        /// </summary>
        private ServiceConfigType[] CreateServiceConfigTypeList(ServicesManager servicesManager, string serviceName)
        {
            var list = new List<ServiceConfigType>();

            list.Add(new ServiceConfigType(0, serviceName));

            return list.ToArray();
        }

        /// <summary>
        /// Serializes the whole object, frames and services, to the current file. Returns false,
        /// without writing, when no file name has been set, and also when serialization reports
        /// failure, which is logged.
        /// </summary>
        private bool StoreServiceConfig()
        {
            var success = false;

            if (!string.IsNullOrEmpty(_fileName))
            {
                if (CommonServiceDefinitionParser.Serialize<ModbusCustomServiceCfg>(_fileName, this))
                {
                    success = true;
                    _logger.InfoFormat(CultureInfo.InvariantCulture ,"Store file : {0}", _fileName);
                }
                else
                {
                    _logger.ErrorFormat(CultureInfo.InvariantCulture,"Error in the serialization of the configuration file: {0}", _fileName);
                }
            }

            return success;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Fits a service whose StartAddress is still absolute into its frame. For an existing
        /// frame, the new frame start is the lowest absolute address among the frame's other
        /// services and the new one. The others shift by the difference, and the new service
        /// becomes relative. Example: frame at 100 with services at relative 0 and 10, new service
        /// at 90, gives frame 90, others at 10 and 20, new at 0. For an unknown frame, a new frame
        /// is created at the service's address and length. An empty frame name does nothing.
        /// </summary>
        private void UpdateFrameWhenAddingService(ModBusDevice device, ServiceConfig serviceToAdd, int index)
        {
            lock (_lock)
            {
                if (!string.IsNullOrEmpty(serviceToAdd.FrameName))
                {
                    Frame frame = this.Frames.ArrayOfFrame.Find(item => item.Name == serviceToAdd.FrameName);
                    if (frame != null)
                    {
                        ushort oldFrameStartAddress = frame.StartAddr;

                        // The new config is already stored in Services, so reference inequality
                        // keeps it out. Only the other services are converted from relative to
                        // absolute.
                        var startAddresses = this.Services.Where(item => item.Config.FrameName == serviceToAdd.FrameName).Where(item => item.Config != serviceToAdd).Select(item => item.Config.StartAddress + oldFrameStartAddress).ToList();
                        startAddresses.Add(serviceToAdd.StartAddress);

                        // update new frame start address
                        frame.StartAddr = (ushort)startAddresses.OrderBy(item => item).FirstOrDefault();
                        // deduce frame reduction distance
                        int distance = oldFrameStartAddress - frame.StartAddr;

                        // updating all services in this frame
                        foreach (var serviceItem in this.Services.Where(item => item.Config.FrameName == serviceToAdd.FrameName).Where(item => item.Config != serviceToAdd))
                        {
                            // Shifts each other service by the reduction and pushes the new offset
                            // into its runtime configuration, looked up by service name. If the
                            // new service lies above the old start and the frame has no other
                            // services, the distance is negative, but there is nothing to shift.
                            serviceItem.Config.StartAddress = (ushort)(serviceItem.Config.StartAddress + distance);
                            // find in services list with fully service name
                            IService service = device.Services.FindService(serviceItem.Config.ServiceName);
                            (service.Cfg as ServiceModBusFrameCfg)?.Update(frame, serviceItem.Config.StartAddress);
                        }

                        // update service now
                        serviceToAdd.StartAddress = (ushort)(serviceToAdd.StartAddress - frame.StartAddr);
                        // Runs after the new service's relative address is set, because the length
                        // is measured from the service with the highest relative start.
                        this.ComputeFrameLength(frame);
                    }
                    else
                    {
                        // create new frame using service configuration Len and StartAddress
                        ServiceConfiguration newServiceConfiguration = this.Services.Find(item => item.Config.ServiceName == serviceToAdd.ServiceName);
                        if (newServiceConfiguration != null)
                        {
                            // Runs only when the service's entry is already in Services, which
                            // AddService ensures before calling. The frame starts at the service's
                            // absolute address and spans just that service.
                            frame = this.Frames.CreateNewFrame(newServiceConfiguration);
                            frame.StartAddr = newServiceConfiguration.Config.StartAddress;
                            frame.Length = newServiceConfiguration.Config.Length;
                            serviceToAdd.StartAddress = 0;
                        }
                    }

                    // Reached for an existing frame and for a newly created one. If no entry
                    // matched, the frame is still null here.
                    _frameManager.AddOrUpdateFrame(frame);
                }
            }
        }

        /// <summary>
        /// Makes the given service the frame's first service: the frame moves to the service's
        /// address, the service becomes relative 0, and the others shift by the difference,
        /// computed as a 16-bit signed value. Example: frame at 100, service value 90, gives
        /// distance 10, so a service at 5 becomes 15. Runtime configurations are not touched.
        /// </summary>
        private void ChangeFrameStartService(ServiceConfig service, Frame frame, ushort oldFrameStartAddress)
        {
            frame.StartAddr = service.StartAddress;
            service.StartAddress = 0;

            short distance = (short)(oldFrameStartAddress - frame.StartAddr);

            // update all service in frame
            foreach (var serviceItem in this.Services.Where(item => item.Config.FrameName == service.FrameName).Where(item => item.Config != service))
            {
                serviceItem.Config.StartAddress = (ushort)(serviceItem.Config.StartAddress + distance);
            }
        }

        /// <summary>
        /// Called after the service has left Services. Returns true when its frame was found. If
        /// the removed service sat at relative 0, the frame start moves up to the lowest remaining
        /// relative address, and all remaining services shift down by it. Example: frame 100,
        /// remaining services at 4 and 10, gives frame 104 with services at 0 and 6. A frame with
        /// no services left is deleted from both the local list and the frame manager. Otherwise
        /// its length is recomputed and republished.
        /// </summary>
        private bool UpdateFrameWhenRemovingService(ModBusDevice device, ServiceConfig service)
        {
            bool bUpdate = false;

            lock (_lock)
            {
                Frame frame = this.Frames.ArrayOfFrame.Find(item => item.Name == service.FrameName);
                if (frame != null)
                {
                    // Updating Frame and service
                    if (service.StartAddress == 0)
                    {

                        var serviceForFrame = this.Services.Where(item => item.Config.FrameName == frame.Name).OrderBy(item => item.Config.StartAddress).ToList();

                        if (serviceForFrame.Any())
                        {
                            // Take first next service without the one that we need to delete
                            ushort nextFrameStartAddress = serviceForFrame.FirstOrDefault().Config.StartAddress;

                            // update frame start address
                            frame.StartAddr += nextFrameStartAddress;


                            // update next services to be relative
                            foreach (var serviceItem in this.Services.Where(item => item.Config.FrameName == frame.Name))
                            {
                                serviceItem.Config.StartAddress = (ushort)(serviceItem.Config.StartAddress - nextFrameStartAddress);
                                // find in services list with fully service name
                                IService deviceService = device.Services.FindService(serviceItem.Config.ServiceName);
                                (deviceService.Cfg as ServiceModBusFrameCfg)?.Update(frame, serviceItem.Config.StartAddress);
                            }
                        }
                    }
                    // Removing Frame and updating services

                    if (!this.Services.Any(serviceItem => serviceItem.Config.FrameName == frame.Name))
                    {// no other service found, we need to remove this frame
                        this.Frames.RemoveFrame(frame);
                        _frameManager.RemoveFrame(frame.Name);
                    }
                    else
                    {
                        // update frame configuration
                        this.ComputeFrameLength(frame);
                        _frameManager.AddOrUpdateFrame(frame);
                    }

                    bUpdate = true;
                }
            }

            return bUpdate;
        }

        /// <summary>
        /// Length is the end of the service with the highest relative start. Example: last service
        /// at 20 with length 4 gives 24. A frame with no services keeps its length, and an error is
        /// logged.
        /// </summary>
        private void ComputeFrameLength(Frame frame)
        {
            var lastService = this.Services.Where(item => item.Config.FrameName == frame.Name).OrderByDescending(item => item.Config.StartAddress).FirstOrDefault();
            if (lastService != null)
            {
                frame.Length = (ushort)(lastService.Config.StartAddress + lastService.Config.Length);
            }
            else
            {
                _logger.ErrorFormat(CultureInfo.InvariantCulture, "Error in frame length computation");
            }
        }

        /// <summary>
        /// Turns a DTO into a persisted config while keeping the absolute start address; re-basing
        /// happens later. Scale is stored as the reciprocal of UnitScale in invariant text, so
        /// UnitScale 0.1 gives "10". A zero UnitScale leaves Scale unset. Length is the type's
        /// fixed size when it has one, and otherwise the DTO length.
        /// </summary>
        private ServiceConfig ConvertToServiceConfig(ServiceConfigurationModbusDto modbusServiceConfiguration)
        {
            ServiceConfig serviceConfig = new ServiceConfig();
            serviceConfig.DeviceName = modbusServiceConfiguration.DeviceName;
            serviceConfig.ServiceName = modbusServiceConfiguration.ServiceName;
            serviceConfig.Index = modbusServiceConfiguration.ServiceIndex;
            serviceConfig.FrameName = modbusServiceConfiguration.FrameName;
            serviceConfig.StartAddress = (ushort)modbusServiceConfiguration.StartAddress;
            serviceConfig.FunctionCode = modbusServiceConfiguration.FunctionCode;
            serviceConfig.Unit = modbusServiceConfiguration.Unit;
            if(modbusServiceConfiguration.UnitScale != 0)
            {
                serviceConfig.Scale = Convert.ToString(1 / modbusServiceConfiguration.UnitScale, CultureInfo.InvariantCulture);
            }
            serviceConfig.Type = ConvertDataType(modbusServiceConfiguration.DataType);
            serviceConfig.Length = ConvertDataLength(serviceConfig.Type, modbusServiceConfiguration.Length);
            serviceConfig.Force = true;
            serviceConfig.Encoding = (int)modbusServiceConfiguration.DataEncoding;

            return serviceConfig;
        }

        /// <summary>
        /// Inverse of ConvertToServiceConfig for the polling rebuild. The start address is made
        /// absolute again by adding the named frame's StartAddr, and UnitScale is restored as 1
        /// over the stored Scale.
        /// </summary>
        private ServiceConfigurationModbusDto ConvertToServiceConfigurationModbusDto(ServiceConfig serviceConfig)
        {
            ServiceConfigurationModbusDto result = new ServiceConfigurationModbusDto();
            result.DeviceName = serviceConfig.DeviceName;
            result.ServiceName = serviceConfig.ServiceName;
            result.ServiceIndex = serviceConfig.Index;
            result.FrameName = serviceConfig.FrameName;
            result.StartAddress = serviceConfig.StartAddress + (ushort)this.Frames.ArrayOfFrame.FirstOrDefault(frame => frame.Name == result.FrameName)?.StartAddr;
            result.FunctionCode = serviceConfig.FunctionCode;
            result.Unit = serviceConfig.Unit;
            if(!string.IsNullOrEmpty(serviceConfig.Scale))
            {
                result.UnitScale = 1 / Convert.ToDouble(serviceConfig.Scale, CultureInfo.InvariantCulture);
            }
            result.DataType = this.ConvertToDataType(serviceConfig.Type);
            result.Length = (int)this.ConvertDataLength(serviceConfig.Type, serviceConfig.Length);
            result.DataEncoding = (DataEncoding)serviceConfig.Encoding;

            return result;
        }

        /// <summary>
        /// The size of a known value type overrides the given length; a size of 0 means variable
        /// size, so the given length is kept.
        /// </summary>
        private ushort ConvertDataLength(string type, int length)
        {
            var size = ModBusVariableConversion.GetSizeOfValue(type.ToEnum<ValType>());
            return (ushort)(size == 0 ? length : size);
        }

        /// <summary>
        /// Maps the service data type to the ValType name stored in the config. UNSIGNED, SINT,
        /// UINT, INT, BIT, UNKNOWN and any other value yield an empty string.
        /// </summary>
        private string ConvertDataType(Rennetix.Services.DataType dataType)
        {
            var result = string.Empty;

            switch (dataType)
            {
                case Rennetix.Services.DataType.ENUM:
                    result = ValType.t29_enum.ToString();
                    break;
                case Rennetix.Services.DataType.BOOL:
                    result = ValType.t1_bool.ToString();
                    break;
                case Rennetix.Services.DataType.SIGNED:
                    result = ValType.t0_sint.ToString();
                    break;
                case Rennetix.Services.DataType.UNSIGNED:
                    break;
                case Rennetix.Services.DataType.SINT8:
                    result = ValType.t8_sint8.ToString();
                    break;
                case Rennetix.Services.DataType.SINT16:
                    result = ValType.t7_sint16.ToString();
                    break;
                case Rennetix.Services.DataType.SINT:
                    break;
                case Rennetix.Services.DataType.UINT8:
                    result = ValType.t12_uint8.ToString();
                    break;
                case Rennetix.Services.DataType.UINT16:
                    result = ValType.t11_uint16.ToString();
                    break;
                case Rennetix.Services.DataType.UINT:
                    break;
                case Rennetix.Services.DataType.INT8:
                    result = ValType.t17_int8.ToString();
                    break;
                case Rennetix.Services.DataType.INT16:
                    result = ValType.t16_int16.ToString();
                    break;
                case Rennetix.Services.DataType.INT:
                    break;
                case Rennetix.Services.DataType.FLOAT:
                    result = ValType.t28_real.ToString();
                    break;
                case Rennetix.Services.DataType.DOUBLE:
                    result = ValType.t27_dbl.ToString();
                    break;
                case Rennetix.Services.DataType.STR:
                    result = ValType.STRING.ToString();
                    break;
                case Rennetix.Services.DataType.BIT:
                    break;
                case Rennetix.Services.DataType.UNKNOWN:
                    break;
                default:
                    break;
            }

            return result.ToString();
        }

        /// <summary>
        /// Reverse mapping of ConvertDataType. Text that does not parse as a ValType is read as
        /// t11_uint16, and any ValType not listed maps to UINT16.
        /// </summary>
        private Rennetix.Services.DataType ConvertToDataType(string type)
        {
            Rennetix.Services.DataType result = Rennetix.Services.DataType.UINT16;

            switch (type.ToEnum<ValType>(ValType.t11_uint16))
            {
                case ValType.t29_enum:
                    result = Rennetix.Services.DataType.ENUM;
                    break;
                case ValType.t1_bool:
                    result = Rennetix.Services.DataType.BOOL;
                    break;
                case ValType.t0_sint:
                    result = Rennetix.Services.DataType.SIGNED;
                    break;
                case ValType.t8_sint8:
                    result = Rennetix.Services.DataType.SINT8;
                    break;
                case ValType.t7_sint16:
                    result = Rennetix.Services.DataType.SINT16;
                    break;
                case ValType.t12_uint8:
                    result = Rennetix.Services.DataType.UINT8;
                    break;
                case ValType.t11_uint16:
                    result = Rennetix.Services.DataType.UINT16;
                    break;
                case ValType.t17_int8:
                    result = Rennetix.Services.DataType.INT8;
                    break;
                case ValType.t16_int16:
                    result = Rennetix.Services.DataType.INT16;
                    break;
                case ValType.t28_real:
                    result = Rennetix.Services.DataType.FLOAT;
                    break;
                case ValType.t27_dbl:
                    result = Rennetix.Services.DataType.DOUBLE;
                    break;
                case ValType.STRING:
                    result = Rennetix.Services.DataType.STR;
                    break;
                default:
                    break;
            }

            return result;
        }
        #endregion
    }
}
