/*
 * Holds the endpoint name DeviceTimeManager uses to open its configuration client.
 */
namespace Rennetix.ScheduleEngine
{
    public static class Constants
    {
        internal static readonly string API_CONFIG_END_POINT = "APIConfigClientNamedPipeEndPoint";
    }
}
