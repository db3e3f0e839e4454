namespace Rennetix.Services
{
    /// <summary>
    /// Enueration de valeurs Oui/Non. 
    /// </summary>
    public enum YesNoStatus
    {
        /// <summary>
        /// Yes value. 
        /// </summary>
        Yes,
        /// <summary>
        /// No value. 
        /// </summary>
        No,
        NO,
        YES,
        YesNoStatus_NO,
        YesNoStatus_YES,
        no,
        yes,
        yesNo0,
        yesNo1,
    }
}
