/*
 * Entity Framework ObjectContext for the config database. It exposes the Site, Device,
 * AttachDevice and DBVersion entity sets, with an AddTo method for each. DbContext holds one
 * instance of it, so every set and tracked entity here belongs to that shared context.
 */
namespace Rennetix.Config
{
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    
    public partial class ConfigSqliteEntities : ObjectContext
    {
        /// <summary>
        /// Reads the connection string named ConfigSqliteEntities from the application
        /// configuration. The second argument is the entity container name, which all three
        /// constructors pass.
        /// </summary>
        public ConfigSqliteEntities()
            : base("name=ConfigSqliteEntities", "ConfigSqliteEntities")
        {
        }
    
        public ConfigSqliteEntities(string connectionString)
            : base(connectionString, "ConfigSqliteEntities")
        {
        }
    
        public ConfigSqliteEntities(EntityConnection connection)
            : base(connection, "ConfigSqliteEntities")
        {
        }
    
    
        public ObjectSet<Site> Site
        {
            get
            {
                // Each set is created on first access and cached in its field, so repeated reads
                // return the same ObjectSet for this context.
                if ((_Site == null))
                {
                    _Site = base.CreateObjectSet<Site>("Site");
                }
                return _Site;
            }
        }
        private ObjectSet<Site> _Site;
    
        public ObjectSet<Device> Device
        {
            get
            {
                if ((_Device == null))
                {
                    _Device = base.CreateObjectSet<Device>("Device");
                }
                return _Device;
            }
        }
        private ObjectSet<Device> _Device;
    
        public ObjectSet<AttachDevice> AttachDevice
        {
            get
            {
                if ((_AttachDevice == null))
                {
                    _AttachDevice = base.CreateObjectSet<AttachDevice>("AttachDevice");
                }
                return _AttachDevice;
            }
        }
        private ObjectSet<AttachDevice> _AttachDevice;
    
        public ObjectSet<DBVersion> DBVersion
        {
            get
            {
                if ((_DBVersion == null))
                {
                    _DBVersion = base.CreateObjectSet<DBVersion>("DBVersion");
                }
                return _DBVersion;
            }
        }
        private ObjectSet<DBVersion> _DBVersion;

        /// <summary>
        /// The AddTo methods put a new entity into the named entity set in the added state, and its
        /// row is inserted on the next SaveChanges.
        /// </summary>
        public void AddToSite(Site site)
        {
            base.AddObject("Site", site);
        }
    
        public void AddToDevice(Device device)
        {
            base.AddObject("Device", device);
        }
    
        public void AddToAttachDevice(AttachDevice attachDevice)
        {
            base.AddObject("AttachDevice", attachDevice);
        }
    
        public void AddToDBVersion(DBVersion dBVersion)
        {
            base.AddObject("DBVersion", dBVersion);
        }
    }

}
