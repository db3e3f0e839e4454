/*
 * Extends MaintenanceStatusFlags with a string-to-string LastLogs dictionary that starts empty
 * rather than null.
 */
using System.Collections.Generic;
using Rennetix.Services;
using Ixvetia.Scheduler.MQTT.Message;
namespace Rennetix.ServerItExchange.ServiceAlarmStatus
{
    internal class AlarmStatusFlags : MaintenanceStatusFlags
    {
        public Dictionary<string, string> LastLogs { get; set; } = new Dictionary<string, string>();
    }
}
