
namespace Rennetix.Services.Alarm
{
    /// <summary>
    /// Service de données de la liste des alarmes. 
    /// </summary>
    [AttrIsLeaf]
    public interface IBasicAlarmsHistory : IAlarms, IHistory
    {
        /// <summary>
        /// Identifiant de l'alarme. 
        /// </summary>
        string AlarmID { get; set; }
    }
}
