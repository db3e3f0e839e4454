namespace Rennetix.Services
{
    /// <summary>
    /// Initial state of an input or output contact
    /// </summary>
    public enum IOInitialState : int
    {
        /// <summary>
        /// UNDEFINED is 2 here, while IOState and IOStateActivity use −1, so never cast between
        /// these enums.
        /// </summary>
        NORMALLY_OPENED = 0,
        NORMALLY_CLOSED = 1,
        UNDEFINED = 2
    }
}
