using Rennetix.DataBase;
using log4net;
using System;
using System.Linq;

namespace Rennetix.Config
{
    /// <summary>
    /// This Class manage the upgrade of the Local dataBase.
    /// </summary>
    public class UpgradeDBConfig : UpgradeDBBase
    {
        /// <summary>
        /// This value is used everywhere in the class for building DB provider.
        /// </summary>
        private const string PROVIDER_NAME = "System.Data.SQLite";

        /// <summary>
        /// This value is used to manage SQL script. It is the prefix of the SQL file that will be executed to upgrade the local DB
        /// </summary>
        private const string UPGRADE_FILE_NAME_PREFIX = "UpgradeConfigv";

        /// <summary>
        /// This attribute is the version number to reach for Config Database. It updates at each major or minor upgrade.
        /// </summary>
        private VersionNumber VERSION_NUMBER_TO_REACH_FOR_CONFIG_DB = new VersionNumber()
        {
            MajorVersionNumber = 1,
            MinorVersionNumber = 2
        };

        /// <summary>
        /// Log of the class UpgradeDBConfig
        /// </summary>
        private ILog m_logConfig = LogManager.GetLogger(typeof(UpgradeDBConfig));

        /// <summary>
        /// Initialization of the class UpgradeDBConfig
        /// </summary>
        public UpgradeDBConfig()
            :base(null)
        {
            // The database file is expected beside the executing assembly, and upgrade scripts are
            // looked up in the same folder.
            var directory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var connectionStringConfig = "Data Source=" + directory + "\\Rennetix.Config.sqlite";

            m_upgradeFileNamePrefix = UPGRADE_FILE_NAME_PREFIX;
            m_upgradeFilePath = directory;
            m_providerName = PROVIDER_NAME;
            m_connectionString = connectionStringConfig;
            // The target version is 1.2; scripts whose names start with the prefix are used to
            // reach it.
            m_versionNumberToReach = VERSION_NUMBER_TO_REACH_FOR_CONFIG_DB;
        }

        /// <summary>
        /// This method returns the Version Number of the Database. This version corresponds to the DBVersion Content in the configDatabase.
        /// </summary>
        /// <returns>Version Number of the Config DataBase.</returns>
        protected override VersionNumber GetDBVersionNumber()
        {
            // A VersionNumber is always returned, even when reading fails; its fields then keep
            // their default values.
            VersionNumber result = null;

            try
            {
                result = new VersionNumber();

                try
                {
                    //Read the DB version number.
                    DBVersion currentVersion = DbContext.Instance.Db.DBVersion.FirstOrDefault();

                    // StoreWins reloads the row from the file, because the shared context may
                    // still hold values cached before an upgrade script changed them.
                    if (currentVersion != null)
                        DbContext.Instance.Db.Refresh(System.Data.Objects.RefreshMode.StoreWins, currentVersion);

                    if(currentVersion != null)
                    {
                        result.MajorVersionNumber = currentVersion.MajorVersionNumber;
                        result.MinorVersionNumber = currentVersion.MinorVersionNumber;
                    }
                    else
                    {
                        // An empty version table is taken to mean the database predates
                        // versioning.
                        m_logConfig.ErrorFormat("DBVersion doesn't exist => first original version of Database Histo.");
                    }
                }
                catch (Exception exentity)
                {
                    // Errors are logged and swallowed, so the caller sees the default version
                    // instead of an exception.
                    m_logConfig.ErrorFormat("Exception GetDBVersionNumber : " + exentity.Message);
                    if (exentity.InnerException != null)
                    {
                        m_logConfig.ErrorFormat("InnerException : " + exentity.InnerException);
                    }
                }

            }
            catch (Exception ex)
            {
                m_logConfig.ErrorFormat("Exception GetDBVersionNumber2 : " + ex.Message);
            }

            return result;
        }

    }

}
