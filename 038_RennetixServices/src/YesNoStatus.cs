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
    }
}
