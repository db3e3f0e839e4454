using System.Collections.Generic;

namespace Rennetix.Services.Alarm
{
    /// <summary>
    /// Service de données de la liste des alarmes. 
    /// </summary>
    [AttrIsLeaf]
    public interface IThresholdAlarms : IAlarms
    {
        /// <summary>
        /// Liste des alarmes. 
        /// </summary>
        List<IThresholdAlarm> ThresholdAlarms { get; set; }
    }
}
