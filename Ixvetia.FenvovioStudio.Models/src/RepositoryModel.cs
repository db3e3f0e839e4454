/*
 * Holds the whole saved repository as one data contract: a version string, information and option
 * objects, many lists of configuration items, and local server, remote server, scheduler and SMTP
 * settings. The default constructor sets every member to an empty list or a new default object.
 * The copy constructor builds new lists that hold the same items. The serializer calls
 * OnSerializing before each write, which empties four lists on the live object, and OnDeserialized
 * after each read, which replaces many null members with empty ones. Code that loads a model
 * should expect some lists to be null, because that repair covers only part of the members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;
using System;
namespace Ixvetia.FenvovioStudio.Models
{    
    /// <summary>
    /// Root of the saved configuration. The DataMember Order values set the element order on write,
    /// and several values repeat (1, 20, 21, 22); members sharing an order are written in
    /// alphabetical order of name.
    /// </summary>
    [DataContract]
    public class RepositoryModel
    {
        #region Candidates
        /// <summary>
        /// Written into ModelVersion by the default constructor; a copied or loaded model keeps the
        /// version it already had.
        /// </summary>
        public static readonly Version CurrentVersion = new Version(3, 0, 2);

        /// <summary>
        /// Stored as text, not as a Version. The default constructor writes
        /// CurrentVersion.ToString(), which for Version(3, 0, 2) gives "3.0.2". OnDeserialized
        /// leaves this null if the read data had none.
        /// </summary>
        private string _modelVersion;
        private RepositoryInformation _modelInformation; 
        private RepositoryOption _option;

        /// <summary>
        /// After a read, Connectors, Devices, Parameters, Units, Categories, Attributes, Entities,
        /// Variables, HierarchyNodes, FunctionalNodes and Alerts are not replaced when null. These
        /// eleven can therefore be null on a loaded model, even though the default constructor
        /// never leaves them so.
        /// </summary>
        private IList<Connector> _connectors;
        private IList<Device> _devices;
        private IList<Parameter> _parameters;
        private IList<Unit> _units;
        private IList<Category> _categories;
        private IList<Attribute> _attributes;
        private IList<Entity> _entities;
        private IList<Variable> _variables;
        private IList<HierarchyNode> _hierarchyNodes;
        private IList<FunctionalNode> _functionalNodes;
        private IList<AlertRule> _alerts;
        private IList<Calendar> _calendars;
        private IList<PeriodBase> _calendarPeriods;
        private IList<Template> _template;
        private IList<Role> _roles;
        private IList<Dimension> _dimensions;
        private IList<TemplateDimensional> _templatesDimensionals;
        private IList<SynchronizationPartner> _synchronizationPartners;
        /// <summary>
        /// The same ClassInstances and ClassDescriptor types back two pairs of lists:
        /// VariablesDataProvidersInstance/Descriptor and ContractsInstance/Descriptor. Each list
        /// has its own field and is written under its own order (18 and 20, 21 and 22).
        /// </summary>
        private IList<ClassInstances> _variablesdataProvidersInstance;
        private IList<ClassDescriptor> _variablesDataProvidersDescriptor;
        private IList<ClassInstances> _contractsInstance;
        private IList<ClassDescriptor> _contractsDescriptor;
        private IList<Contract> _contracts;
        private IList<SuppliersFluids> _suppliersFluids;
        private IList<ExceptionGroup> _exceptionGroups;

        /// <summary>
        /// Single objects rather than lists. Both are replaced by a new default object when null
        /// after a read, and the copy constructor passes the same instances on.
        /// </summary>
        private LocalServer _localServer;
        private IList<RemoteServer> _remoteServers;
        private IList<Scheduler> _schedulers;
        private SMTPServer _SMTPServer;
        #endregion

        #region Constructors
        /// <summary>
        /// Set up an empty model with empty list
        /// </summary>
        public RepositoryModel()
        {
            // Only a model built through this constructor gets the current version. A read through
            // the data contract serializer does not run constructors, so a loaded model keeps the
            // stored string.
            ModelVersion = CurrentVersion.ToString();
            ModelInformation = new RepositoryInformation();
            Option = new RepositoryOption();
            // Each list starts empty and non-null, so code working on a new model can add items
            // without null checks. The order of assignment here has no effect on the write order,
            // which comes only from the DataMember attributes.
            Connectors = new List<Connector>();
            Devices = new List<Device>();
            Units = new List<Unit>();
            Parameters = new List<Parameter>();
            Categories = new List<Category>();
            Attributes = new List<Attribute>();
            Entities = new List<Entity>();
            Variables = new List<Variable>();
            HierarchyNodes = new List<HierarchyNode>();
            FunctionalNodes = new List<FunctionalNode>();
            Alerts = new List<AlertRule>();
            Template = new List<Template>();
            Roles = new List<Role>();
            Dimensions = new List<Dimension>();
            TemplatesDimensionals = new List<TemplateDimensional>();
            SynchronizationPartners = new List<SynchronizationPartner>();
            VariablesDataProvidersInstance = new List<ClassInstances>();
            VariablesDataProvidersDescriptor = new List<ClassDescriptor>();
            ContractsInstance = new List<ClassInstances>();
            ContractsDescriptor = new List<ClassDescriptor>();
            Contracts = new List<Contract>();
            SuppliersFluids = new List<SuppliersFluids>();
            ExceptionGroups = new List<ExceptionGroup>();
            Calendars = new List<Calendar>();
            CalendarPeriods = new List<PeriodBase>();
            LocalServer = new LocalServer();
            RemoteServers = new List<RemoteServer>();
            Schedulers = new List<Scheduler>();
            SMTPServer = new SMTPServer();
        }

        /// <summary>
        /// Copy constructor. Each list is a new List built from the source, so adding or removing
        /// items here leaves the source's list as it is; the items in them, ModelInformation,
        /// Option, LocalServer and SMTPServer are the same instances as in the source.
        /// </summary>
        public RepositoryModel(RepositoryModel repositoryModel)
        {
            ModelVersion = repositoryModel.ModelVersion;
            ModelInformation = repositoryModel.ModelInformation;
            Option = repositoryModel.Option;
            // The List<T> constructor copies the elements as they are at this moment and throws
            // ArgumentNullException when given null. The source model and every one of its lists
            // must therefore be non-null here.
            Connectors = new List<Connector>(repositoryModel.Connectors);
            Devices = new List<Device>(repositoryModel.Devices);
            Units = new List<Unit>(repositoryModel.Units);
            Parameters = new List<Parameter>(repositoryModel.Parameters);
            Categories = new List<Category>(repositoryModel.Categories);
            Attributes = new List<Attribute>(repositoryModel.Attributes);
            Entities = new List<Entity>(repositoryModel.Entities);
            Variables = new List<Variable>(repositoryModel.Variables);
            HierarchyNodes = new List<HierarchyNode>(repositoryModel.HierarchyNodes);
            FunctionalNodes = new List<FunctionalNode>(repositoryModel.FunctionalNodes);
            Alerts = new List<AlertRule>(repositoryModel.Alerts);
            // Template is copied into a new list, like the other lists.
            Template = new List<Template>(repositoryModel.Template);
            Roles = new List<Role>(repositoryModel.Roles);
            Dimensions = new List<Dimension>(repositoryModel.Dimensions);
            TemplatesDimensionals = new List<TemplateDimensional>(repositoryModel.TemplatesDimensionals);
            SynchronizationPartners = new List<SynchronizationPartner>(repositoryModel.SynchronizationPartners);
            VariablesDataProvidersInstance = new List<ClassInstances>(repositoryModel.VariablesDataProvidersInstance);
            VariablesDataProvidersDescriptor = new List<ClassDescriptor>(repositoryModel.VariablesDataProvidersDescriptor);
            ContractsInstance = new List<ClassInstances>(repositoryModel.ContractsInstance);
            ContractsDescriptor = new List<ClassDescriptor>(repositoryModel.ContractsDescriptor);
            Contracts = new List<Contract>(repositoryModel.Contracts);
            SuppliersFluids = new List<SuppliersFluids>(repositoryModel.SuppliersFluids);
            ExceptionGroups = new List<ExceptionGroup>(repositoryModel.ExceptionGroups);
            Calendars = new List<Calendar>(repositoryModel.Calendars);
            CalendarPeriods = new List<PeriodBase>(repositoryModel.CalendarPeriods);
            LocalServer = repositoryModel.LocalServer;
            RemoteServers = new List<RemoteServer>(repositoryModel.RemoteServers);
            Schedulers = new List<Scheduler>(repositoryModel.Schedulers);
            SMTPServer = repositoryModel.SMTPServer;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Version of the model
        /// </summary>
        [DataMember(Order = 0)]
        public string ModelVersion { get { return _modelVersion; } set { _modelVersion = value; } }

        /// <summary>
        /// Key model information
        /// </summary>
        [DataMember(Order = 1)]
        public RepositoryInformation ModelInformation { get { return _modelInformation; } set { _modelInformation = value; } }

        /// <summary>
        /// Option
        /// </summary>
        [DataMember(Order = 1)]
        public RepositoryOption Option { get { return _option; } set { _option = value; } }

        /// <summary>
        /// List of Connector
        /// </summary>
        [DataMember(Order = 2)]
        public IList<Connector> Connectors { get { return _connectors; } set { _connectors = value; } }

        /// <summary>
        /// List of Device
        /// </summary>
        [DataMember(Order = 3)]
        public IList<Device> Devices { get { return _devices; } set { _devices = value; } }

        /// <summary>
        /// List of Parameter
        /// </summary>
        [DataMember(Order = 4)]
        public IList<Parameter> Parameters { get { return _parameters; } set { _parameters = value; } }

        /// <summary>
        /// List of Unit
        /// </summary>
        [DataMember(Order = 5)]
        public IList<Unit> Units { get { return _units; } set { _units = value; } }

        /// <summary>
        /// List of Category
        /// </summary>
        [DataMember(Order = 6)]
        public IList<Category> Categories { get { return _categories; } set { _categories = value; } }

        /// <summary>
        /// List of Attribute
        /// </summary>
        [DataMember(Order = 7)]
        public IList<Attribute> Attributes { get { return _attributes; } set { _attributes = value; } }

        /// <summary>
        /// List of Entity
        /// </summary>
        [DataMember(Order = 8)]
        public IList<Entity> Entities { get { return _entities; } set { _entities = value; } }

        /// <summary>
        /// List of Variable
        /// </summary>
        [DataMember(Order = 9)]
        public IList<Variable> Variables { get { return _variables; } set { _variables = value; } }

        /// <summary>
        /// List of HierarchyNodes
        /// </summary>
        [DataMember(Order = 10)]
        public IList<HierarchyNode> HierarchyNodes { get { return _hierarchyNodes; } set { _hierarchyNodes = value; } }

        /// <summary>
        /// List of FunctionalNodes
        /// </summary>
        [DataMember(Order = 11)]
        public IList<FunctionalNode> FunctionalNodes { get { return _functionalNodes; } set { _functionalNodes = value; } }
        
        /// <summary>
        /// List of Alerts
        /// </summary>
        [DataMember(Order = 12)]
        public IList<AlertRule> Alerts { get { return _alerts; } set { _alerts = value; } }

        /// <summary>
        /// List of Template
        /// </summary>
        [DataMember(Order = 13)]
        public IList<Template> Template { get { return _template; } set { _template = value; } }

        /// <summary>
        /// Roles, Dimensions, TemplatesDimensionals and SynchronizationPartners (orders 14 to 17)
        /// are among the members that OnDeserialized replaces with empty lists when the read data
        /// lacks them.
        /// </summary>
        [DataMember(Order = 14)]
        public IList<Role> Roles { get { return _roles; } set { _roles = value; } }

        [DataMember(Order = 15)]
        public IList<Dimension> Dimensions { get { return _dimensions; } set { _dimensions = value; } }

        [DataMember(Order = 16)]
        public IList<TemplateDimensional> TemplatesDimensionals { get { return _templatesDimensionals; } set { _templatesDimensionals = value; } }

        [DataMember(Order = 17)]
        public IList<SynchronizationPartner> SynchronizationPartners { get { return _synchronizationPartners; } set { _synchronizationPartners = value; } }

        
        /// <summary>
        /// Order 18 is followed in the output by Contracts at 19, which is declared further down.
        /// Declaration order plays no part in where a member is written.
        /// </summary>
        [DataMember(Order = 18)]
        public IList<ClassInstances> VariablesDataProvidersInstance
        {
            get
            {
                return _variablesdataProvidersInstance;
            }
            set
            {
                // The setter stores the given reference as it is, with no copy or null check, so
                // null can be assigned directly. Only OnDeserialized turns a null here back into
                // an empty list.
                _variablesdataProvidersInstance = value;
            }

        }
        /// <summary>
        /// Shares Order 20 with SuppliersFluids, and "SuppliersFluids" sorts before
        /// "VariablesDataProvidersDescriptor", so this member is written second. OnSerializing sets
        /// it to a new empty list before every write, so it is always written empty.
        /// </summary>
        [DataMember(Order = 20)]
        public IList<ClassDescriptor> VariablesDataProvidersDescriptor
        {
            get
            {
                return _variablesDataProvidersDescriptor;
            }
            set
            {
                _variablesDataProvidersDescriptor = value;
            }
        }

        /// <summary>
        /// Shares Order 21 with ExceptionGroups. "ContractsInstance" sorts before
        /// "ExceptionGroups", so this member is written first of the two.
        /// </summary>
        [DataMember(Order = 21)]
        public IList<ClassInstances> ContractsInstance
        {
            get
            {
                return _contractsInstance;
            }
            set
            {
                _contractsInstance = value;
            }

        }
        /// <summary>
        /// Shares Order 22 with Calendars. "Calendars" sorts before "ContractsDescriptor", so
        /// Calendars is written first and this member follows it.
        /// </summary>
        [DataMember(Order = 22)]
        public IList<ClassDescriptor> ContractsDescriptor
        {
            get
            {
                return _contractsDescriptor;
            }
            set
            {
                _contractsDescriptor = value;
            }
        }

        /// <summary>
        /// Order 19 falls between members with orders 18 and 20, so this is written before the
        /// descriptors despite being declared later.
        /// </summary>
        [DataMember(Order = 19)]
        public IList<Contract> Contracts
        {
            get
            {
                return _contracts;
            }
            set
            {
                _contracts = value;
            }

        }

       /// <summary>
       /// Shares Order 20 with VariablesDataProvidersDescriptor.
       /// </summary>
       [DataMember(Order = 20)]
        public IList<SuppliersFluids> SuppliersFluids
        {
            get
            {
                return _suppliersFluids;
            }
            set
            {
                _suppliersFluids = value;
            }

        }

        /// <summary>
        /// Shares Order 21 with ContractsInstance.
        /// </summary>
        [DataMember(Order = 21)]
        public IList<ExceptionGroup> ExceptionGroups
        {
            get
            {
                return _exceptionGroups;
            }
            set
            {
                _exceptionGroups = value;
            }

        }

        /// <summary>
        /// Shares Order 22 with ContractsDescriptor.
        /// </summary>
        [DataMember(Order = 22)]
        public IList<Calendar> Calendars
        {
            get
            {
                return _calendars;
            }
            set
            {
                _calendars = value;
            }

        }
        /// <summary>
        /// Order 23 places this right after the two members at 22, so CalendarPeriods follows
        /// ContractsDescriptor in the output.
        /// </summary>
        [DataMember(Order = 23)]
        public IList<PeriodBase> CalendarPeriods
        {
            get
            {
                return _calendarPeriods;
            }
            set
            {
                _calendarPeriods = value;
            }

        }
        /// <summary>
        /// Orders 24 to 27 are each used once, so LocalServer, RemoteServers, Schedulers and
        /// SMTPServer are written last, in that order.
        /// </summary>
        [DataMember(Order = 24)]
        public LocalServer LocalServer { get { return _localServer; } set { _localServer = value; } }

        [DataMember(Order = 25)]
        public IList<RemoteServer> RemoteServers { get { return _remoteServers; } set { _remoteServers = value; } }

        [DataMember(Order = 26)]
        public IList<Scheduler> Schedulers { get { return _schedulers; } set { _schedulers = value; } }

        [DataMember(Order = 27)]
        public SMTPServer SMTPServer { get { return _SMTPServer; } set { _SMTPServer = value; } }

        #endregion

        #region Serialization Methods

        //Create new list on DataMembers if it is null when it is deserialized.
        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // The serializer calls this once the members from the data have been set. Members
            // absent from the data are still null here because no constructor ran. Each check
            // below gives such a member the same empty list or default object that the default
            // constructor would.
            if (Roles == null)
            {
                Roles = new List<Role>();
            }

            if (Dimensions == null)
            {
                Dimensions = new List<Dimension>();
            }

            if (TemplatesDimensionals == null)
            {
                TemplatesDimensionals = new List<TemplateDimensional>();
            }

            if (SynchronizationPartners == null)
            {
                SynchronizationPartners = new List<SynchronizationPartner>();
            }

            // A missing ModelInformation becomes a new RepositoryInformation, so code reading it
            // after a load need not test for null. ModelVersion gets no such repair.
            if (ModelInformation == null)
            {
                ModelInformation = new RepositoryInformation();
            }
            // Every alert's OverrideDefaultTemplate is cleared on load, so no value for it ever
            // survives a read; Alerts itself is not replaced when null, unlike the other lists.
            if (Alerts != null)
            {
                foreach (AlertRule item in Alerts)
                {
                    item.OverrideDefaultTemplate = null;
                }
            }
            // OnSerializing writes Template as an empty list, so a model written by this class
            // reads back with an empty Template either way. This check covers data that has no
            // Template element at all.
            if (Template == null)
            {
                Template = new List<Template>();
            }

            if (VariablesDataProvidersInstance == null)
            {
                VariablesDataProvidersInstance = new List<ClassInstances>();
            }
            if (VariablesDataProvidersDescriptor == null)
            {
                VariablesDataProvidersDescriptor = new List<ClassDescriptor>();
            }
            // Each check touches only its own member and reads no other. Their order here
            // therefore does not change the result.
            if (Option == null)
            {
                Option = new RepositoryOption();
            }

            if (ContractsInstance == null)
            {
                ContractsInstance = new List<ClassInstances>();
            }
            if (ContractsDescriptor == null)
            {
                ContractsDescriptor = new List<ClassDescriptor>();
            }
            if (Contracts == null)
            {
                Contracts = new List<Contract>();
            }
            if (SuppliersFluids == null)
            {
                SuppliersFluids = new List<SuppliersFluids>();
            }

            if (ExceptionGroups == null)
            {
                ExceptionGroups = new List<ExceptionGroup>();
            }
            if (Calendars == null)
            {
                Calendars = new List<Calendar>();
            }
            if (CalendarPeriods == null)
            {
                CalendarPeriods = new List<PeriodBase>();
            }

            // LocalServer and, further down, SMTPServer get new default objects, matching what the
            // default constructor sets.
            if (LocalServer == null)
            {
                LocalServer = new LocalServer();
            }

            if (RemoteServers == null)
            {
                RemoteServers = new List<RemoteServer>();
            }

            if (Schedulers == null)
            {
                Schedulers = new List<Scheduler>();
            }

            if (SMTPServer == null)
            {
                SMTPServer = new SMTPServer();
            }
        }

        /// <summary>
        ///Create new list on particular DataMembers before it is serialized.
        /// </summary>
        [System.Runtime.Serialization.OnSerializing]
        internal void OnSerializing(StreamingContext context)
        {
            // These four members are replaced by empty lists before every write, so their contents
            // are never written; this also empties them on the live object, not only in the
            // output.
            Template = new List<Template>();
            // Assigning new lists replaces only the model's own references. Any code that kept the
            // old Template, SuppliersFluids, SynchronizationPartners or
            // VariablesDataProvidersDescriptor list objects still sees their items after the
            // write.
            SuppliersFluids = new List<SuppliersFluids>();
            SynchronizationPartners = new List<SynchronizationPartner>();
            VariablesDataProvidersDescriptor = new List<ClassDescriptor>();
        }
        #endregion
    }
}
