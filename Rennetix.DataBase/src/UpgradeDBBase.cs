using System;
using System.Linq;
using System.Data.Common;
using System.Data;
using System.Xml.Serialization;
using System.IO;
using System.Data.Objects;
using System.Reflection;

//Use log4net library and log messages
using log4net;

namespace Rennetix.DataBase
{
    /// <summary>
    /// Provide methods to retrieve upgrade cmd from XML upgrade files and execute them until the DB reaches the expected version.
    /// </summary>
    public abstract class UpgradeDBBase
    {
        #region Properties

        protected string m_upgradeFileNamePrefix;
        /// <summary>
        /// Get la the upgrade file name prefix (like EchanteSac for EchanteSac1.0.xml, EchanteSac1.1.xml and so on)
        /// </summary>
        public string UpgradeFileNamePrefix
        {
            get { return m_upgradeFileNamePrefix; }
            set { m_upgradeFileNamePrefix = value; }
        }

        protected string m_upgradeFilePath;
        /// <summary>
        /// Get la the upgrade file path
        /// </summary>
        public string UpgradeFilePath
        {
            get { return m_upgradeFilePath; }
            set { m_upgradeFilePath = value; }
        }

        protected string m_providerName;
        protected string m_connectionString;
        /// <summary>
        /// Get la the DB connection string
        /// </summary>
        public string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }

        protected VersionNumber m_currentVersionNb = null;
        /// <summary>
        /// Get the version number of DB.
        /// </summary>
        public VersionNumber CurrentVersionNb
        {
            get
            {
                this.m_currentVersionNb = this.GetDBVersionNumber();
                return this.m_currentVersionNb;
            }
            set { m_currentVersionNb = value; }
        }

        #endregion



        /// <summary>
        /// Update the DB
        /// </summary>
        /// <returns>True if the DB is up to date after update, else false.</returns>
        public virtual bool UpgradeDB()
        {
            bool dbIsUpToDate = false;
            if (!this.VersionIsUpToDate())
            {
                // The factory is resolved once, outside the loop, so an unknown provider name
                // fails before any hook or script runs and lands in the outer catch.
                DbProviderFactory dbFactory = DbProviderFactories.GetFactory(m_providerName);
                try
                {
                    // The DB version is read again on every pass, so each script must itself
                    // change the stored version. A script that leaves it unchanged makes the next
                    // pass load the same file again. A version above the target is also never
                    // equal to it, so the loop does not stop there.
                    while (!this.GetDBVersionNumber().IsEqual(m_versionNumberToReach))
                    {
                        UpgradeBase upgradeToDB = null;
                        // The hook is resolved and its before step runs before the connection
                        // opens. It is therefore outside the transaction, and a later rollback
                        // does not undo it.
                        this.BeforeDBUpgrade(out upgradeToDB);

                        using (DbConnection cn = dbFactory.CreateConnection())
                        {
                            cn.ConnectionString = this.m_connectionString;
                            cn.Open();
                            DbTransaction dbTransaction = null;
                            try
                            {
                                // One transaction per version step. A failed step rolls back only
                                // itself, and the steps already committed stay applied.
                                dbTransaction = cn.BeginTransaction();

                                IDbCommand cmdUpdt = cn.CreateCommand();
                                cmdUpdt.Transaction = dbTransaction;

                                // The file name is built from the current DB version, for example
                                // prefix "EchanteSac" at version 1.0 gives "EchanteSac1.0.xml",
                                // looked up in UpgradeFilePath.
                                string dbUpgradeFileName = Path.Combine(this.UpgradeFilePath ?? string.Empty, this.UpgradeFileNamePrefix + this.CurrentVersionNb.MajorVersionNumber + "." + this.CurrentVersionNb.MinorVersionNumber + ".xml");
                                // GetDBScript returns null when the file is missing or unreadable.
                                // The next line then throws, which rolls back and stops the whole
                                // upgrade.
                                UpgradeDBScript dbUpgradeScript = this.GetDBScript(dbUpgradeFileName);
                                string dbUpgradeCmdScript = dbUpgradeScript.UpgradeCmdScript;

                                cmdUpdt.CommandText = dbUpgradeCmdScript;
                                IDataReader dataReader = cmdUpdt.ExecuteReader();

                                dbTransaction.Commit();
                            }
                            catch (Exception e)
                            {
                                if (dbTransaction != null)
                                {
                                    m_log.ErrorFormat("DB upgrade error!!! Begin rollback");
                                    dbTransaction.Rollback();
                                    m_log.ErrorFormat("DB upgrade error!!! End rollback");
                                }
                                // Rethrowing leaves the loop, so the after hook of the failed step
                                // never runs.
                                throw e;
                            }
                        }

                        // The after hook runs only once the step has committed, and only if a hook
                        // instance was found.
                        this.AfterDBUpgrade(upgradeToDB);
                    }
                    dbIsUpToDate = true;
                    m_log.Info("DB is uptodate now.");
                    m_log.InfoFormat("Current DB version: " + this.CurrentVersionNb.MajorVersionNumber + "." + this.CurrentVersionNb.MinorVersionNumber);
                }
                catch (Exception e)
                {
                    // Any failure ends the upgrade here and the method returns false. No exception
                    // reaches the caller.
                    m_log.ErrorFormat("DB upgrade error!!! Stop of upgrade: " + e.Message);
                }
            }
            else
            {
                m_log.Info("DB is uptodate.");
                m_log.InfoFormat("Current DB version: " + this.CurrentVersionNb.MajorVersionNumber + "." + this.CurrentVersionNb.MinorVersionNumber);
                dbIsUpToDate = true;
            }

            return dbIsUpToDate;
        }

        
        /// <summary>
        /// Get the DB upgrade cmd from the upgrade file
        /// </summary>
        /// <param name="dbUpgradeFileName">The upgrade file name.</param>
        /// <returns>Upgrade cmd to apply to DB</returns>
        protected UpgradeDBScript GetDBScript(string dbUpgradeFileName)
        {
            UpgradeDBScript upgradeScript = null;
            FileStream xmlFile = null;
            if (File.Exists(dbUpgradeFileName))
            {
                try
                {
                    xmlFile = new FileStream(dbUpgradeFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(UpgradeDBScript));

                    upgradeScript = (UpgradeDBScript)xmlSerializer.Deserialize(xmlFile);
                    xmlFile.Close();
                }
                catch (Exception e)
                {
                    m_log.ErrorFormat("Error in upgrade file deserialization file " + dbUpgradeFileName + e.Message);
                    if (xmlFile != null)
                    {
                        xmlFile.Close();
                    }
                }
            }
            else
            {
                m_log.ErrorFormat("Upgrade file " + dbUpgradeFileName + " doesn't exist!");
            }
            return upgradeScript;
        }


        /// <summary>
        /// Get the version number of DB.
        /// </summary>
        /// <returns>The version number of DB.</returns>
        protected abstract VersionNumber GetDBVersionNumber();

        protected VersionNumber m_versionNumberToReach = null;
        
        
        /// <summary>
        /// Returns true if current DB version is equals to the version number to reach
        /// </summary>
        /// <returns></returns>
        protected bool VersionIsUpToDate()
        {
            bool versionIsUpToDate = false;
            // The DB is queried twice here, because each read of CurrentVersionNb calls
            // GetDBVersionNumber. A null version counts as not up to date.
            if (this.CurrentVersionNb != null)
            {
                versionIsUpToDate = this.CurrentVersionNb.IsEqual(m_versionNumberToReach);
            }
            else
            {
                m_log.ErrorFormat("CurrentVersionNb is null");
            }
            return versionIsUpToDate;
        }


        //Handle DB
        protected ObjectContext m_db = null;

        private ILog m_log = LogManager.GetLogger(typeof(UpgradeDBBase));

        #region Upgrade DB Before and After DB upgrade handling

        private string m_upgradeBaseFullName;

        /// <summary>
        /// The value passed here is a type name prefix. The current version is appended to it to
        /// find the hook class for each step.
        /// </summary>
        protected UpgradeDBBase(string upgradeBaseFullName)
        {
            m_upgradeBaseFullName = upgradeBaseFullName;
        }

        private void BeforeDBUpgrade(out UpgradeBase upgradeToDB)
        {
            upgradeToDB = null;
            if (!String.IsNullOrEmpty(this.m_upgradeBaseFullName))
            {
                try
                {
                    // The hook type is looked up only in the assembly that defines the concrete upgrade class.
                    Assembly assembly = this.GetType().Assembly;
                    // For example, prefix "Ns.Upgrade" at version 1.0 gives the type name
                    // "Ns.Upgrade1_0". A missing type makes CreateInstance return null, so the
                    // step then runs with no hooks.
                    object obj = assembly.CreateInstance(this.m_upgradeBaseFullName + this.CurrentVersionNb.MajorVersionNumber + "_" + this.CurrentVersionNb.MinorVersionNumber);
                    if (obj != null && obj is UpgradeBase)
                    {
                        upgradeToDB = obj as UpgradeBase;
                        upgradeToDB.BeforeDatabaseUpgrade();
                    }
                }
                catch (Exception eX)
                {
                    m_log.WarnFormat("BeforeDBUpgrade exception, maybe there is no action  before/after the DB upgrade to do Version {0}_{1}... e: {2}", this.CurrentVersionNb.MajorVersionNumber, this.CurrentVersionNb.MinorVersionNumber, eX.Message);
                }
            }
        }

        private void AfterDBUpgrade(UpgradeBase upgradeToDB)
        {
            if (upgradeToDB != null)
            {
                try
                {
                    upgradeToDB.AfterDatabaseUpgrade();
                }
                catch (Exception e)
                {
                    m_log.WarnFormat("AfterDBUpgrade exception: {0}", e.Message);
                }
            }
        }

        #endregion
    }
}
