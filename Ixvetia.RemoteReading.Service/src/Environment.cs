/*
 * Holds values shared across the service: a log4net logger named "Ixvetia.Supervisor", which
 * ServiceManager uses for start and stop messages, and internal string constants holding the names
 * of the API client endpoints.
 */
using log4net;
using System;
namespace Ixvetia.RemoteReading.Service
{
    public static class Environment
    {
        public static readonly ILog LoggerSupervisor = LogManager.GetLogger("Ixvetia.Supervisor");

        internal static readonly String API_CONFIG_END_POINT = "APIConfigClientEndPoint";
        internal static readonly String API_SCHEDULER_END_POINT = "APIScheduleEx1ClientEndPoint";
        internal static readonly String API_FRONTAL_DEVICE_MANAGEMENT_END_POINT = "APIFrontalDeviceManagementServiceEndPoint";
        internal static readonly String API_FRONTAL_DEVICE_SERVICE_END_POINT = "APIFrontalDeviceServiceServiceEndPoint";
        internal static readonly String API_FRONTAL_SCHEDULER_END_POINT = "APIFrontalSchedulerServiceEndPoint";
        internal static readonly String API_FRONTAL_AUTHENTICATION_END_POINT = "APIFrontalAuthenticationServiceEndPoint";
    }
}
