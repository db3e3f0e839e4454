/*
 * Serves as the common base for a device reached through one or more protocols. It pairs each
 * protocol with a DeviceConfig, loads the device's services from XML definition files into a
 * ServicesManager, and answers browse queries over those services. LoadServices reads each Service
 * element, builds a config and services through the factories, then marks services whose
 * Compatibility exceeds the device's minimum as not product-compatible. Polling drives scheduling:
 * setting PollingOk moves NextPollingDate, which NeedToBePolled checks. Most members use only the
 * first protocol and config, so InitializeProtocols must run before they are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization; // For XmlSerializer
using System.IO;
using log4net;
using Rennetix.Modules;
using Rennetix.Services;
using Rennetix.Protocol;
using Ixvetia.Framework.Extension;
using System.Xml.Linq;
using System.Collections.Concurrent;
using System.Collections;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.Driver;

namespace Rennetix.Device
{
    public abstract class BaseDevice
    {
        #region Properties
        /// <summary>
        /// Reads and replaces the first entry of m_DeviceConfigs. The array exists only after
        /// InitializeProtocols, so on a device built with the parameterless constructor this throws
        /// until then.
        /// </summary>
        public DeviceConfig DeviceConfig
        {
            get { return this.m_DeviceConfigs[0]; }
            set { this.m_DeviceConfigs[0] = value; }
        }
        public DeviceParameters Parameters
        {
            get { return this._parameters; }
            set
            {
                this._parameters = value;
                // Assigning parameters immediately re-derives the polling timeout, so parameters
                // carrying a PollingTimeout change how far ahead later polls are scheduled.
                this.OnParametersChanged();
            }
        }
        /// <summary>
        /// Starts at DateTime.MinValue, so a device whose polling state was never set is already
        /// due when NeedToBePolled is checked.
        /// </summary>
        public DateTime NextPollingDate
        {
            get; private set;
        }
        public Boolean PollingOk
        {
            get 
            {
                return this.m_pollingOk; 
            }
            protected set
            {
                m_pollingOk = value;

                // Rescheduling happens only when a timeout is known: success waits one timeout,
                // failure waits three. With the default 20 s, a good poll sets the next date 20 s
                // ahead and a failed one 60 s ahead, so failing devices are retried less often.
                if (this.m_pollingTimeout.HasValue)
                {
                    if (value)
                        NextPollingDate = DateTime.Now + this.m_pollingTimeout.Value;
                    else
                        NextPollingDate = DateTime.Now.AddSeconds(this.m_pollingTimeout.Value.TotalSeconds * 3);
                }
            }
        }
        /// <summary>
        /// Stays null until UpdateDeviceVersion receives a non-null version. LoadServices treats
        /// null as the signal to compute compatibility flags from the service definitions.
        /// </summary>
        public string DeviceFirmVersion
        {
           get; private set;
        }
        public string Name
        {
            get { return this.m_DeviceConfigs[0].Name; }
            set { this.m_DeviceConfigs[0].Name = value; }
        }
        public string TypeName
        {
            get { return this.m_DeviceConfigs[0].TypeName; }
            set { this.m_DeviceConfigs[0].TypeName = value; }
        }
        /// <summary>
        /// Held on the protocols rather than on the device. The getter takes the first protocol's
        /// name, or an empty string when there are none. The setter writes every protocol, falling
        /// back to Name when given null or empty. Services are matched to this device by comparing
        /// their DeviceName to this value.
        /// </summary>
        public string DisplayName
        {
            get 
            {
                Rennetix.Protocol.Protocol currentProtocol = this.m_Protocols.FirstOrDefault();
                return currentProtocol != null ? currentProtocol.DisplayName : string.Empty;
            }
            set
            {
                foreach (var protocol in this.m_Protocols)
                {
                    protocol.DisplayName = !string.IsNullOrEmpty(value) ? value : this.Name;
                }
               
            }
        }

        public string ServiceDescriptionFile { get; set; } 

        public TimeSpan? PollingTimeout
        {
            get 
            {
                // Fills in 20 s if the field has no value, so this getter always yields a timeout,
                // whereas NeedToBePolled reads the field directly.
                if (!this.m_pollingTimeout.HasValue)
                    m_pollingTimeout = TimeSpan.FromSeconds(20);

                return this.m_pollingTimeout; 
            }
        }
        public ServicesManager Services
        {
            get { return this._servicesManager; }
            set { this._servicesManager = value; }
        }
        /// <summary>
        /// Returns the first protocol's driver as an untyped key; DriverGroupByKey exposes the same
        /// object typed.
        /// </summary>
        public object RegistrationGroupByKey
        {
            get
            {
                return this.m_Protocols[0].Driver;
            }
        }
        public Rennetix.Driver.Driver DriverGroupByKey
        {
            get { return this.m_Protocols[0].Driver; }
        }
        public Boolean PendingTransaction
        {
            get { return this.m_bPendingTransaction; }
            protected set { this.m_bPendingTransaction = value; }
        }
        public DeviceAlarmsAvailable AlarmsAvailable
        {
            get { return this.m_AlarmsAvailable; }
            set {this.m_AlarmsAvailable = value;}
        }
        public DeviceStatesAvailable StatesAvailable
        {
            get { return this.m_StatesAvailable; }
            set { this.m_StatesAvailable = value; }
        }

        public IFrameManager Frames { get; protected set; } = null;

        #endregion

        #region Constructors
        protected BaseDevice()
        {

        }

        /// <summary>
        /// Wraps the single protocol in an array, so the device gets exactly one config slot.
        /// </summary>
        protected BaseDevice(Rennetix.Protocol.Protocol protocol)
        {
            InitializeProtocols(new Rennetix.Protocol.Protocol[] { protocol });
        }
        #endregion

        #region Methods

        /// <summary>
        /// Keeps the protocols and builds a parallel DeviceConfig array, index for index, whose
        /// protocol and driver configs refer to the objects each protocol already holds. Name and
        /// TypeName are left unset here, and the rest of the class reads only index 0.
        /// </summary>
        protected void InitializeProtocols(Rennetix.Protocol.Protocol[] protocols)
        {
            int itera = 0;
            this.m_Protocols = protocols;
            this.m_DeviceConfigs = new DeviceConfig[this.m_Protocols.Length];

            foreach (var protocol in this.m_Protocols)
            {
                this.m_DeviceConfigs[itera] = new DeviceConfig();
                m_DeviceConfigs[itera].ProtoConfig = protocol.Config;
                m_DeviceConfigs[itera].DriverConfig = protocol.Driver.Config;
                itera++;
            }
        }
        /// <summary>
        /// Hook that subclasses can override; the base delegates to the shared ServiceCfgFactory. A
        /// null result makes LoadServices log the element and skip it.
        /// </summary>
        public virtual IServiceCfg LoadServiceCfg(XElement elt)
        {
            return Rennetix.Protocol.ServiceCfgFactory.Instance.CreateServiceCfg(elt);
        }

      

        /// <summary>
        /// Nothing happens when the file is missing, because GetXmlServicesElements then returns
        /// null. Each Service element is handled inside its own try, so a bad definition is logged
        /// and the remaining elements still load.
        /// </summary>
        public virtual void LoadServices(string s_def_file_path, Rennetix.Protocol.Protocol protocol)
        {
            var elements_it = GetXmlServicesElements(s_def_file_path);

            if (elements_it != null)
            {
                IServiceCfg svcCfg = null;

                foreach (var elt in elements_it)
                {
                    try
                    {
                        svcCfg = LoadServiceCfg(elt); 
                        
                        if (svcCfg != null)
                        {
                            m_Log.DebugFormat("From file {1}, add Final service : \n{0}", svcCfg.FinalServiceName, s_def_file_path);

                            // A config that lists several service names yields one service per
                            // name, all sharing the same config. Otherwise a single service is
                            // created under FinalServiceName.
                            if (svcCfg.ServiceList.Count > 1)
                            {
                                foreach (var serviceName in svcCfg.ServiceList)
                                {
                                    IService svc = Rennetix.Modules.ServiceFactory.Instance.CreateService(serviceName, svcCfg, protocol, this);
                                    Services.AddService(svc);
                                }
                            }
                            else
                            {
                                IService svc = Rennetix.Modules.ServiceFactory.Instance.CreateService(svcCfg.FinalServiceName, svcCfg, protocol, this);
                                Services.AddService(svc);
                            }
                        }
                        else
                        {
                            m_Log.ErrorFormat("From file {1}, impossible to load the service config definition: \n{0} .", elt, s_def_file_path);
                        }
                    }
                    catch (Exception e)
                    {
                        m_Log.ErrorFormat("From file {1}, impossible to load the service definition: \n{0} . \n Exception detail: \n{2}", elt, s_def_file_path, e);
                    }

                }

                //init compatibility flag of services of device
                if (DeviceFirmVersion == null)
                {
                    // This runs only while the firmware version is unknown. The minimum version
                    // comes from the IProductCompatibility service's Compatibility when that is
                    // non-zero, otherwise from the smallest non-zero Compatibility among this
                    // device's services. For example, with IProductCompatibility at 12, a service
                    // requiring 15 is flagged incompatible while one requiring 10 stays usable.
                    int minServiceVersionToRead;
                    var svcDeviceVersion = Services.FirstOrDefault((item) => item.DeviceName == DisplayName && item.Cfg.FinalServiceName == "IProductCompatibility");

                    if (svcDeviceVersion != null && svcDeviceVersion.Cfg != null && svcDeviceVersion.Cfg.Compatibility != 0)
                    {
                           minServiceVersionToRead =  svcDeviceVersion.Cfg.Compatibility;
                        m_Log.InfoFormat("The service:IProductCompatibility value for device:{0} is equal to{1}", Name, minServiceVersionToRead);          
                    }
                    else
                    {
                        minServiceVersionToRead = Services.Where((item) => item.DeviceName == DisplayName).Where((item) => item.Cfg.Compatibility != 0).Select((item) => item.Cfg.Compatibility).MinOrDefault(0);
                        m_Log.ErrorFormat("Impossible to find the service:IProductCompatibility for device:{0} => this device will not work correctly!!!", Name);
                    }

                    // Each service of this device whose Compatibility is above the minimum is
                    // marked not product-compatible, and services at or below it keep their flag.
                    // BrowseCommandableServices and BrowseWritableServices skip flagged services.
                    Services.Where((item) => item.DeviceName == DisplayName).Where((item) => item.Cfg.Compatibility > minServiceVersionToRead).ForEach((item) => item.IsProductCompatible = false);
                }
            }
        }

        /// <summary>
        /// Hook called with the root element before Service elements are collected, so subclasses
        /// can read other parts of the definition file.
        /// </summary>
        protected virtual void ParseAnythingSpecific(XElement root)
        {
        }

        protected IEnumerable<XElement> GetXmlServicesElements(string s_def_file_path)
        {
            IEnumerable<XElement> elements_it = null;

            // Check file existance
            if (File.Exists(s_def_file_path))
            {
                XElement rootXml = XElement.Load(s_def_file_path, LoadOptions.None);

                ParseAnythingSpecific(rootXml);

                // Now we are ready to start processing our tree.
                if (rootXml != null)
                {
                    // Descendants is lazy, so elements are enumerated only as LoadServices
                    // iterates. It includes Service elements at any depth, not just direct
                    // children.
                    elements_it = rootXml.Descendants("Service");
                }
            }

            return elements_it;
        }

        /// <summary>
        /// Default reaction to a new version: it re-evaluates the compatibility of services
        /// registered under this device's DisplayName, and the device list is not used here.
        /// </summary>
        protected virtual void OnVersionChanged(int version, List<BaseDevice> deviceList)
        {
            this.Services.UpdateServicesCompatibility(version, this.DisplayName);
        }

        protected virtual void OnPollingChanged(Boolean newState, List<BaseDevice> deviceList)
        {
 
        }

        public virtual void AddService(ServiceConfigurationDto serviceConfiguration)
        {

        }

        public virtual bool RemoveService(string serviceName, int serviceIndex)
        {
            return true;
        }

        /// <summary>
        /// Whether the device has an IProductCompatibility service is looked up once, without
        /// version checks, and cached in _supportDeviceVersion. The version must then be read when
        /// it is supported and reading is either forced or the version is not yet known.
        /// </summary>
        public Boolean NeedToGetDeviceVersion(Boolean forceReadVersion)
        {
            if (!this._supportDeviceVersion.HasValue)
            {
                this._supportDeviceVersion = this.FindService("IProductCompatibility",null,false) != null;
            }

            return (this._supportDeviceVersion == true) && ((forceReadVersion == true) || (this.DeviceFirmVersion.IsNullOrEmpty()));
        }

        /// <summary>
        /// Returns empty lists unless polling is OK or browsing is forced. Only one service is
        /// looked up and the lists are new on each call, so at most one entry is added. A type is
        /// accepted when its Name equals serviceName, and the entry recorded is the service's first
        /// type together with its final name.
        /// </summary>
        public void BrowseServices(string serviceName, out List<Type> l_types, out List<string> l_names, out List<IService> l_services, Boolean forceBrowsing)
        {
            l_types = new List<Type>();
            l_names = new List<string>();
            l_services = new List<IService>();

            m_Log.DebugFormat("BrowseService={0} to Device={1}::PollingOK={2}::forceBrowsing={3}", serviceName, this.Name, PollingOk, forceBrowsing);

            if (this.PollingOk || forceBrowsing)
            {
                //Find the service if it exists and check version of device
                IService svc = FindService(serviceName);

                //if service is found
                if (svc != null)
                {
                    if (svc.Activated)
                    {
                        //finaly add the found service to the browse list if compatible
                        for (int idxTyp = 0; idxTyp < svc.Cfg.ServiceTypeList.Count; idxTyp++)
                        {
                            Type type = svc.Cfg.ServiceTypeList[idxTyp];
                            if ((type != null) && (serviceName == type.Name))
                            {
                                //check that the new type/service for add doesn't exist in the list
                                if (l_types.Any((ty) => ty == svc.Cfg.ServiceTypeList[0])==false)
                                {
                                    l_types.Add(svc.Cfg.ServiceTypeList[0]);
                                    l_names.Add(svc.FinalServiceName);
                                    l_services.Add(svc);

                                    m_Log.DebugFormat("BrowseService={0} to Device={1} is available = {2}", serviceName, this.Name, svc.Name, type.ToString());
                                }
                                else
                                    m_Log.DebugFormat("BrowseService={0} to Device={1}, service type={2} is already present in the returned service list", serviceName, this.Name, type.ToString());
                            }
                        }
                    }
                    else
                    {
                        m_Log.DebugFormat("BrowseService={0} to Device={1}, service {2} is not activated", serviceName, this.Name, svc.Name);
                    }
                }
            }
            else
            {
                m_Log.WarnFormat("Not possible to BrowseServices of Device={0}::Service={3} because (PollingOk(={1}) and forceBrowsing(={2}) are equal to false)=> means that this device is in error of communication ", this.Name, PollingOk, forceBrowsing, serviceName);
            }
        }

        public void BrowseCommandableServices(List<string> serviceNameList, out List<Type> l_types, out List<string> l_names, out List<IService> l_services)
        {
            l_types = new List<Type>();
            l_names = new List<string>();
            l_services = new List<IService>();

            // A null or empty name list means every commandable service; otherwise type names are
            // matched against the list. Only activated, product-compatible services with RWClient
            // access qualify. Each is appended once per qualifying entry of its type list, always
            // recording the first type and the service's Name.
            Boolean directAccess = (serviceNameList == null || serviceNameList.Count == 0) ? true : false;

            foreach (var itemService in this.Services.Where((item) => (item.Activated && item.IsProductCompatible)))
            {
                for (int idxTyp = 0; idxTyp < itemService.Cfg.ServiceTypeList.Count; idxTyp++)
                {
                    Type type = itemService.Cfg.ServiceTypeList[idxTyp];
                    if (directAccess)
                    { 
                        //Si rien dans serviceName liste alors on ajoute tout ce qui est commandable
                        if (itemService.Cfg.Access == ECustomAccess.RWClient)
                        {
                            l_types.Add(itemService.Cfg.ServiceTypeList[0]);
                            l_names.Add(itemService.Name);
                            l_services.Add(itemService);
                        }
                    }
                    else
                    {
                        //Sinon on n'ajoute que ce qui existe dans serviceNameList et qui est commandable
                        if (serviceNameList.Contains(type.Name) && itemService.Cfg.Access == ECustomAccess.RWClient)
                        {
                            l_types.Add(itemService.Cfg.ServiceTypeList[0]);
                            l_names.Add(itemService.Name);
                            l_services.Add(itemService);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns type names rather than services. For each product-compatible, activated service
        /// with WClient or RWClient access, every entry of its type list is added, filtered by
        /// serviceNameList when that list is non-empty. Duplicate names are kept.
        /// </summary>
        public List<string> BrowseWritableServices(List<string> serviceNameList)
        {
            List<string> l_Result = new List<string>();

            Boolean directAccess = (serviceNameList == null || serviceNameList.Count == 0) ? true : false;

            foreach (var itemService in this.Services.Where((item) => item.IsProductCompatible))
            {
                for (int idxTyp = 0; idxTyp < itemService.Cfg.ServiceTypeList.Count; idxTyp++)
                {
                    string finServName = itemService.Cfg.ServiceTypeList[idxTyp].Name;
                    if (directAccess)
                    {
                        //Si rien dans serviceName liste alors on ajoute tout ce qui est commandable
                        if ( (itemService.Cfg.Access == ECustomAccess.WClient || itemService.Cfg.Access == ECustomAccess.RWClient) && (itemService.Activated == true))
                            l_Result.Add(finServName);
                    }
                    else
                    {
                        //Sinon on n'ajoute que ce qui existe dans serviceNameList et qui est commandable
                        if (serviceNameList.Contains(finServName) && (itemService.Cfg.Access == ECustomAccess.WClient || itemService.Cfg.Access == ECustomAccess.RWClient) && (itemService.Activated == true))
                            l_Result.Add(finServName);
                    }
                }
            }

            return l_Result;
        }

        /// <param name="deviceList">The list of all devices connected to this protocol</param>
        public virtual void LoadServices(List<BaseDevice> deviceList = null)
        {
            // Compute from TypeName
            string typeNamePrefix = TypeName.Split('_')[0];
            // The file name is the TypeName part before the first underscore plus SERVICE_DEF_AG,
            // so TypeName "XY_2" gives "XYServicesDefAG.xml". Both loads use the first protocol
            // and the same ServicesManager.
            string servicesFileName = typeNamePrefix + SERVICE_DEF_AG;

            LoadServices(servicesFileName, m_Protocols[0]);
            // A null or missing ServiceDescriptionFile loads nothing, since File.Exists is false
            // for it. The compatibility pass runs after each file while the version is unknown, so
            // this second pass sees services from both files.
            LoadServices(ServiceDescriptionFile, m_Protocols[0]);
        }

        public void UpdateDeviceVersion(string productVersion, List<BaseDevice> deviceList)
        {
            // A new version string is stored first and then parsed with Int32.Parse, which throws
            // on non-numeric text after the string is already kept. OnVersionChanged fires only
            // when the string differs from the previous one. A null version instead recomputes the
            // smallest non-zero Compatibility of this device's services and always notifies with
            // it.
            if (productVersion != null)
            {
                Boolean versionChanged = productVersion != this.DeviceFirmVersion;

                this.DeviceFirmVersion = productVersion;
                int version = Int32.Parse(this.DeviceFirmVersion);

                if (versionChanged)
                {
                    OnVersionChanged(version, deviceList);
                }
            }
            else
            {
                int minServiceVersionToRead = Services.Where((item) => item.DeviceName == DisplayName).Where((item) => item.Cfg.Compatibility != 0).Select((item) => item.Cfg.Compatibility).MinOrDefault(0);
                this.OnVersionChanged(minServiceVersionToRead, deviceList);
            }
        }

        public void UpdatePollingState(Boolean pollingOk, List<BaseDevice> deviceList)
        {
            // PollingOk is set before the hook runs, so NextPollingDate is already rescheduled
            // when OnPollingChanged sees the new state.
            this.PollingOk = pollingOk;
            OnPollingChanged(pollingOk, deviceList);
        }
        
        public IService FindService(string serviceName, object param = null, Boolean checkVersion = true)
        {
            // A param implementing ILoadNumberParam supplies its LoadNumber; any other param, or
            // null, passes a null load number to the services manager.
            int? loadNum = (param as ILoadNumberParam)?.LoadNumber;

            return this.Services.FindService(serviceName, loadNum, checkVersion);
        }

        public virtual void UnloadServices(Boolean permanently)
        {
            // Each service gets UnloadService before the manager is emptied.
            if (this.Services.IsEmpty() == false)
            {
                foreach (var svc in this.Services.Values)
                {
                    svc.UnloadService();
                }

                this.Services.Clear();
            }
        }

        public virtual Boolean BeforeConnect()
        {
            return true;
        }

        public virtual void AfterConnect()
        {
        }

        public Boolean Connect()
        {
            // BeforeConnect can veto the connection. The returned value is that veto result, not
            // whether the first protocol actually connected, so callers check IsConnected for
            // that.
            var result = BeforeConnect();

            if (result)
            {
                m_Protocols[0].Connect();

                AfterConnect();
            }

            return result;
        }
        public Boolean IsConnected
        {
            get { return m_Protocols[0].IsConnected; }
        }

        public Rennetix.Protocol.Protocol Protocol
        {
            get
            {
                return m_Protocols[0];
            }
        }

        public virtual void Disconnect()
        {
            m_Protocols[0].Disconnect();
        }
        
        public virtual ICmdResult WriteServiceForced(IService service, Rennetix.Services.CValue value, object param = null)
        {
            // Connects on demand before writing. If the device is still not connected the result
            // stays null, so callers must handle a null ICmdResult as well as the -1 "Bad
            // Protocol" result returned when there is no first protocol.
            ICmdResult wr = null;

            if (m_Protocols[0] != null)
            {
                if (m_Protocols[0] != null)
                {
                    if (!IsConnected)
                        Connect();

                    if (IsConnected)
                    {
                        wr = service.WriteServiceForced(Name, value, param);
                    }
                }
            }
            else
            {
                wr = new CmdResult("", service.FinalServiceName, -1, "Bad Protocol");
            }

            return wr;
        }

        /// <summary>
        /// Ajout d'une transaction à la liste
        /// </summary>
        public virtual bool AddTransaction(TransCmd cmd)
        {
            // Commands are only queued here; nothing in this class executes them, and
            // RollbackTrans discards the queue.
            m_TransactionList.Add(cmd);
            return true;
        }

        public virtual void RollbackTrans()
        {
            m_TransactionList.Clear();
        }

        public virtual bool BeginTrans()
        {
            bool bResult = false;

            // Marks a transaction pending only if none already is. RollbackTrans empties the queue
            // but does not clear this flag.
            if (this.PendingTransaction == false)
                m_bPendingTransaction = true;

            return bResult;
        }
        
        public Boolean NeedToBePolled()
        {
            // True only when a timeout is configured and the scheduled date has passed.
            return this.m_pollingTimeout.HasValue && (this.NextPollingDate <= DateTime.Now);
        }

        private void OnParametersChanged()
        {
            // Parameters.PollingTimeout is taken as whole seconds, so 30 becomes 00:00:30. When it
            // is absent the previous timeout is kept rather than reset to the 20 s default.
            if (this.Parameters != null && this.Parameters.PollingTimeout.HasValue)
            {
                this.m_pollingTimeout = new TimeSpan(0, 0, this.Parameters.PollingTimeout.Value);
            }
        }

        public override string ToString()
        {
            String driverId = String.Empty;
            String slave = String.Empty;

            if (DeviceConfig != null)
            {
                // A null DriverConfig yields an empty driver id, but ProtoConfig is read without a
                // check whenever a config exists.
                if (DeviceConfig.DriverConfig != null)
                    driverId = DeviceConfig.DriverConfig.GetDriverId();

                slave = DeviceConfig.ProtoConfig.GetProtocolId();
            }

            return String.Format("Driver={0}::Slave={1}::Device={2}::Type={3}", driverId, slave, Name, TypeName);
        }
        #endregion
        #region Attributes
        /// <summary>
        /// Logger for this class
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(BaseDevice));

        /// <summary>
        /// One config per protocol, in the same order as m_Protocols; this class reads only index
        /// 0.
        /// </summary>
        private DeviceConfig[] m_DeviceConfigs;

        private DeviceParameters _parameters;

        private Rennetix.DCSDataAccessLayer.Model.DeviceAlarmsAvailable m_AlarmsAvailable;

        private Rennetix.DCSDataAccessLayer.Model.DeviceStatesAvailable m_StatesAvailable;

        /// <summary>
        /// Suffix appended to the TypeName prefix to form the default service definition file name.
        /// </summary>
        public const string SERVICE_DEF_AG = "ServicesDefAG.xml";

        public const string GENERIC_XML_FILENAME = "_genericModbusServicesDef.xml";

        /// <summary>
        /// Interval after a successful poll; a failed poll waits three times this.
        /// </summary>
        private TimeSpan? m_pollingTimeout = TimeSpan.FromSeconds(20);

        /// <summary>
        /// Liste des transactions à effectuer
        /// </summary>
        private List<TransCmd> m_TransactionList = new List<TransCmd>();

        /// <summary>
        /// est-ce-que la transaction est en cours?
        /// </summary>
        private Boolean m_bPendingTransaction = false;

        private Boolean m_pollingOk = true;

        /// <summary>
        /// Index 0 serves connection, writes, the grouping keys and default service loading.
        /// </summary>
        protected Rennetix.Protocol.Protocol[] m_Protocols = null;

        private ServicesManager _servicesManager = new ServicesManager();
    

        /// <summary>
        /// Null until NeedToGetDeviceVersion first checks for an IProductCompatibility service,
        /// then holds the cached answer.
        /// </summary>
        private Boolean? _supportDeviceVersion = null;
        
        #endregion
    }
}
