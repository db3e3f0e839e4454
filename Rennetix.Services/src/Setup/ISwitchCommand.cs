namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the command record
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchCommand : ICfgSectionControl
    {
        /// <summary>
        /// Command and alarm status
        /// </summary>
        SwitchCommandAlarm CurrentCommandAlarm { get; set; }
    }
}
