namespace Rennetix.Config
{
    using System;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [EdmEntityTypeAttribute(NamespaceName="Rennetix.Config", Name="AttachDevice")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class AttachDevice : EntityObject
    {
        public static AttachDevice CreateAttachDevice(string deviceId, string clientId, long siteId)
        {
            AttachDevice attachDevice = new AttachDevice();
            attachDevice.DeviceId = deviceId;
            attachDevice.ClientId = clientId;
            attachDevice.SiteId = siteId;
            return attachDevice;
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string DeviceId
        {
            get
            {
                return _DeviceId;
            }
            set
            {
                if (_DeviceId != value)
                {
                    OnDeviceIdChanging(value);
                    ReportPropertyChanging("DeviceId");
                    _DeviceId = StructuralObject.SetValidValue(value, false, "DeviceId");
                    ReportPropertyChanged("DeviceId");
                    OnDeviceIdChanged();
                }
            }
        }
        private string _DeviceId;


        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string ClientId
        {
            get
            {
                return _ClientId;
            }
            set
            {
                if (_ClientId != value)
                {
                    OnClientIdChanging(value);
                    ReportPropertyChanging("ClientId");
                    _ClientId = StructuralObject.SetValidValue(value, false, "ClientId");
                    ReportPropertyChanged("ClientId");
                    OnClientIdChanged();
                }
            }
        }
        private string _ClientId;


        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 SiteId
        {
            get
            {
                return _SiteId;
            }
            set
            {
                if (_SiteId != value)
                {
                    OnSiteIdChanging(value);
                    ReportPropertyChanging("SiteId");
                    _SiteId = StructuralObject.SetValidValue(value, "SiteId");
                    ReportPropertyChanged("SiteId");
                    OnSiteIdChanged();
                }
            }
        }
        private global::System.Int64 _SiteId;

    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rennetix.Config", "AttachDeviceDevice", "Device")]
        public Device Device
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Device>("Rennetix.Config.AttachDeviceDevice", "Device").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Device>("Rennetix.Config.AttachDeviceDevice", "Device").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Device> DeviceReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Device>("Rennetix.Config.AttachDeviceDevice", "Device");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Device>("Rennetix.Config.AttachDeviceDevice", "Device", value);
                }
            }
        }

        #region Partial Methods

        partial void OnDeviceIdChanging(string value);
        partial void OnDeviceIdChanged();
        partial void OnClientIdChanging(string value);
        partial void OnClientIdChanged();
        partial void OnSiteIdChanging(long value);
        partial void OnSiteIdChanged();

        #endregion

    }
    
    [EdmEntityTypeAttribute(NamespaceName="Rennetix.Config", Name="DBVersion")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class DBVersion : EntityObject
    {
        public static DBVersion CreateDBVersion(global::System.Int32 versionId, global::System.DateTime date, global::System.Int32 majorVersionNumber, global::System.Int32 minorVersionNumber)
        {
            DBVersion dBVersion = new DBVersion();
            dBVersion.VersionId = versionId;
            dBVersion.Date = date;
            dBVersion.MajorVersionNumber = majorVersionNumber;
            dBVersion.MinorVersionNumber = minorVersionNumber;
            return dBVersion;
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 VersionId
        {
            get
            {
                return _VersionId;
            }
            set
            {
                if (_VersionId != value)
                {
                    OnVersionIdChanging(value);
                    ReportPropertyChanging("VersionId");
                    _VersionId = StructuralObject.SetValidValue(value, "VersionId");
                    ReportPropertyChanged("VersionId");
                    OnVersionIdChanged();
                }
            }
        }
        private global::System.Int32 _VersionId;


        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                OnDateChanging(value);
                ReportPropertyChanging("Date");
                _Date = StructuralObject.SetValidValue(value, "Date");
                ReportPropertyChanged("Date");
                OnDateChanged();
            }
        }
        private global::System.DateTime _Date;


        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 MajorVersionNumber
        {
            get
            {
                return _MajorVersionNumber;
            }
            set
            {
                OnMajorVersionNumberChanging(value);
                ReportPropertyChanging("MajorVersionNumber");
                _MajorVersionNumber = StructuralObject.SetValidValue(value, "MajorVersionNumber");
                ReportPropertyChanged("MajorVersionNumber");
                OnMajorVersionNumberChanged();
            }
        }
        private global::System.Int32 _MajorVersionNumber;


        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 MinorVersionNumber
        {
            get
            {
                return _MinorVersionNumber;
            }
            set
            {
                OnMinorVersionNumberChanging(value);
                ReportPropertyChanging("MinorVersionNumber");
                _MinorVersionNumber = StructuralObject.SetValidValue(value, "MinorVersionNumber");
                ReportPropertyChanged("MinorVersionNumber");
                OnMinorVersionNumberChanged();
            }
        }
        private global::System.Int32 _MinorVersionNumber;


        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                OnCommentChanging(value);
                ReportPropertyChanging("Comment");
                _Comment = StructuralObject.SetValidValue(value, true, "Comment");
                ReportPropertyChanged("Comment");
                OnCommentChanged();
            }
        }
        private global::System.String _Comment;

        #region Partial Methods

        partial void OnVersionIdChanging(global::System.Int32 value);
        partial void OnVersionIdChanged();
        partial void OnDateChanging(global::System.DateTime value);
        partial void OnDateChanged();
        partial void OnMajorVersionNumberChanging(global::System.Int32 value);
        partial void OnMajorVersionNumberChanged();
        partial void OnMinorVersionNumberChanging(global::System.Int32 value);
        partial void OnMinorVersionNumberChanged();
        partial void OnCommentChanging(global::System.String value);
        partial void OnCommentChanged();

        #endregion

    }
    
    [EdmEntityTypeAttribute(NamespaceName="Rennetix.Config", Name="Device")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Device : EntityObject
    {
        public static Device CreateDevice(string name, string deviceId, global::System.Int64 siteId)
        {
            Device device = new Device();
            device.Name = name;
            device.DeviceId = deviceId;
            device.SiteId = siteId;
            return device;
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;


        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string DeviceId
        {
            get
            {
                return _DeviceId;
            }
            set
            {
                if (_DeviceId != value)
                {
                    OnDeviceIdChanging(value);
                    ReportPropertyChanging("DeviceId");
                    _DeviceId = StructuralObject.SetValidValue(value, false, "DeviceId");
                    ReportPropertyChanged("DeviceId");
                    OnDeviceIdChanged();
                }
            }
        }
        private string _DeviceId;


        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 SiteId
        {
            get
            {
                return _SiteId;
            }
            set
            {
                if (_SiteId != value)
                {
                    OnSiteIdChanging(value);
                    ReportPropertyChanging("SiteId");
                    _SiteId = StructuralObject.SetValidValue(value, "SiteId");
                    ReportPropertyChanged("SiteId");
                    OnSiteIdChanged();
                }
            }
        }
        private global::System.Int64 _SiteId;


        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DeviceType
        {
            get
            {
                return _DeviceType;
            }
            set
            {
                OnDeviceTypeChanging(value);
                ReportPropertyChanging("DeviceType");
                _DeviceType = StructuralObject.SetValidValue(value, true, "DeviceType");
                ReportPropertyChanged("DeviceType");
                OnDeviceTypeChanged();
            }
        }
        private global::System.String _DeviceType;


        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] ProtoCfgSerialized
        {
            get
            {
                return StructuralObject.GetValidValue(_ProtoCfgSerialized);
            }
            set
            {
                OnProtoCfgSerializedChanging(value);
                ReportPropertyChanging("ProtoCfgSerialized");
                _ProtoCfgSerialized = StructuralObject.SetValidValue(value, true, "ProtoCfgSerialized");
                ReportPropertyChanged("ProtoCfgSerialized");
                OnProtoCfgSerializedChanged();
            }
        }
        private global::System.Byte[] _ProtoCfgSerialized;


        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] DriverCfgSerialized
        {
            get
            {
                return StructuralObject.GetValidValue(_DriverCfgSerialized);
            }
            set
            {
                OnDriverCfgSerializedChanging(value);
                ReportPropertyChanging("DriverCfgSerialized");
                _DriverCfgSerialized = StructuralObject.SetValidValue(value, true, "DriverCfgSerialized");
                ReportPropertyChanged("DriverCfgSerialized");
                OnDriverCfgSerializedChanged();
            }
        }
        private global::System.Byte[] _DriverCfgSerialized;


        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String GroupName
        {
            get
            {
                return _GroupName;
            }
            set
            {
                OnGroupNameChanging(value);
                ReportPropertyChanging("GroupName");
                _GroupName = StructuralObject.SetValidValue(value, true, "GroupName");
                ReportPropertyChanged("GroupName");
                OnGroupNameChanged();
            }
        }
        private global::System.String _GroupName;

    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rennetix.Config", "FK_Device_0", "Site")]
        public Site Site
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Site>("Rennetix.Config.FK_Device_0", "Site").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Site>("Rennetix.Config.FK_Device_0", "Site").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Site> SiteReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Site>("Rennetix.Config.FK_Device_0", "Site");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Site>("Rennetix.Config.FK_Device_0", "Site", value);
                }
            }
        }


        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rennetix.Config", "AttachDeviceDevice", "AttachDevice")]
        public EntityCollection<AttachDevice> AttachDevices
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AttachDevice>("Rennetix.Config.AttachDeviceDevice", "AttachDevice");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AttachDevice>("Rennetix.Config.AttachDeviceDevice", "AttachDevice", value);
                }
            }
        }

        #region Partial Methods

        partial void OnNameChanging(string value);
        partial void OnNameChanged();
        partial void OnDeviceIdChanging(string value);
        partial void OnDeviceIdChanged();
        partial void OnSiteIdChanging(long value);
        partial void OnSiteIdChanged();
        partial void OnDeviceTypeChanging(string value);
        partial void OnDeviceTypeChanged();
        partial void OnProtoCfgSerializedChanging(byte[] value);
        partial void OnProtoCfgSerializedChanged();
        partial void OnDriverCfgSerializedChanging(byte[] value);
        partial void OnDriverCfgSerializedChanged();
        partial void OnGroupNameChanging(string value);
        partial void OnGroupNameChanged();

        #endregion

    }
    
    [EdmEntityTypeAttribute(NamespaceName="Rennetix.Config", Name="Site")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Site : EntityObject
    {
        public static Site CreateSite(global::System.Int64 siteId, string ipAddress, string name)
        {
            Site site = new Site();
            site.SiteId = siteId;
            site.IpAddress = ipAddress;
            site.Name = name;
            return site;
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 SiteId
        {
            get
            {
                return _SiteId;
            }
            set
            {
                if (_SiteId != value)
                {
                    OnSiteIdChanging(value);
                    ReportPropertyChanging("SiteId");
                    _SiteId = StructuralObject.SetValidValue(value, "SiteId");
                    ReportPropertyChanged("SiteId");
                    OnSiteIdChanged();
                }
            }
        }
        private global::System.Int64 _SiteId;


        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string IpAddress
        {
            get
            {
                return _IpAddress;
            }
            set
            {
                OnIpAddressChanging(value);
                ReportPropertyChanging("IpAddress");
                _IpAddress = StructuralObject.SetValidValue(value, false, "IpAddress");
                ReportPropertyChanged("IpAddress");
                OnIpAddressChanged();
            }
        }
        private string _IpAddress;


        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false, "Name");
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private string _Name;

    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Rennetix.Config", "FK_Device_0", "Device")]
        public EntityCollection<Device> Device
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Device>("Rennetix.Config.FK_Device_0", "Device");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Device>("Rennetix.Config.FK_Device_0", "Device", value);
                }
            }
        }

        #region Partial Methods

        partial void OnSiteIdChanging(long value);
        partial void OnSiteIdChanged();
        partial void OnIpAddressChanging(string value);
        partial void OnIpAddressChanged();
        partial void OnNameChanging(string value);
        partial void OnNameChanged();

        #endregion

    }

}
