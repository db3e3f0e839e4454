/*
 * Names of the configuration files that the data access classes combine with the repository path
 * to open them.
 */
namespace Rennetix.DCSDataAccessLayer
{
    public class Constants
    {
		public const string DEVICES_DEFINITIONS_FILENAME		= "DevicesDefinitions.xml";
        public const string COMMONSERVICE_DEFINITION_FILENAME   = "CommonServicesDefinition.xml";
        public const string SERVICEID_JSON_FILENAME             = "service-name-mapping.json";
    }
}
