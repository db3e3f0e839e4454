using System.Collections.Generic;
using Rennetix.Services.Service.Cfg;

namespace Rennetix.Services.Alarm
{
    /// <summary>
    /// Data service liste des alarmes historiques
    /// </summary>
    [AttrIsLeaf]
    public interface IListBasicAlarmsHistory
    {
        /// <summary>
        /// Liste des alarmes historiques configurées. 
        /// </summary>
        List<IBasicAlarmsHistory> ListAlarmsHistory { get; set; }
    }
}
