namespace Rennetix.Services
{
    /// <summary>
    /// Activity of an I/O
    /// </summary>
    public enum IOStateActivity : int
    {
        /// <summary>
        /// UNDEFINED is −1, so a default value is INACTIVATED, not UNDEFINED.
        /// </summary>
        INACTIVATED = 0,
        ACTIVATED = 1,
        UNDEFINED = -1
    }
}
