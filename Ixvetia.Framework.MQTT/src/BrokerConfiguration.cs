/*
 * Holds the broker host, client id and credentials used by every MQTTClient, starting from
 * built-in defaults and replacing each one that is present in app settings.
 */
using System.Configuration;
namespace Ixvetia.Framework.MQTT
{
    public static class BrokerConfiguration
    {
        static BrokerConfiguration()
        {
            ClientId = "ixvetia.ras";
            HostName = "127.0.0.1";
            Login = "guest";
            Password = "guest";

            // A missing key yields null, so the ?? keeps the default, while an empty string value
            // is used as given.
            ClientId = ConfigurationManager.AppSettings["MQTT.ClientId"] ?? ClientId;
            HostName = ConfigurationManager.AppSettings["MQTT.HostName"] ?? HostName;
            Login = ConfigurationManager.AppSettings["MQTT.Login"] ?? Login;
            Password = ConfigurationManager.AppSettings["MQTT.Password"] ?? Password;
        }

        public static string ClientId;
        public static string HostName;
        public static string Login;
        public static string Password;
    }
}
