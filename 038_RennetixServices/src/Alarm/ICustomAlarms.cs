using System.Collections.Generic;
using Rennetix.Services.Service.Resources;

namespace Rennetix.Services.Alarm
{
    /// <summary>
    /// Service de données de la liste des alarmes. 
    /// </summary>
    [AttrIsLeaf]
    public interface ICustomAlarms : IAlarms
    {
        /// <summary>
        /// Liste des alarmes. 
        /// </summary>
        List<ICustomAlarm> CustomAlarms { get; set; }
    }
}
