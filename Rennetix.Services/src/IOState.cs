namespace Rennetix.Services
{
    /// <summary>
    /// Contact state of an I/O
    /// </summary>
    public enum IOState : int
    {
        /// <summary>
        /// UNDEFINED is −1, so a default IOState is OPENED, not UNDEFINED.
        /// </summary>
        OPENED = 0,
        CLOSED = 1,
        UNDEFINED = -1
    }
}
