using System.Collections.Generic;

namespace Rennetix.Services.Alarm
{
    /// <summary>
    /// Service de données de la liste des alarmes. 
    /// </summary>
    [AttrIsLeaf]
    public interface IBasicAlarms : IAlarms
    {
        /// <summary>
        /// Liste des alarmes. 
        /// </summary>
        List<IBasicAlarm> Alarms { get; set; }
    }
}
