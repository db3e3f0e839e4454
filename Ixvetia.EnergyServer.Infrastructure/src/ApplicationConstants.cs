/*
 * Holds the shared names for the configuration file, the local repository path, the remote CONF,
 * DATA and LOG folders, and the local log folder.
 */
namespace Ixvetia.EnergyServer.Infrastructure
{
    public class ApplicationConstants
    {
        public const string ConfigurationFileName = "Configuration.xml";

        public const string LocalConfigurationFilePath = ".//Data//Repository";
        
        public const string RemoteConfigurationFolder = "CONF";

        public const string RemoteDataFolder = "DATA";

        public const string RemoteLogFolder = "LOG";

        public const string LocalLogFolder = "Logs";
    }
}
