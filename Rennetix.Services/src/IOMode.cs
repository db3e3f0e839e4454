namespace Rennetix.Services
{
    /// <summary>
    /// Direction of an I/O
    /// </summary>
    public enum IOMode : int
    {
        /// <summary>
        /// Input is 0, so an unset direction reads as Input.
        /// </summary>
        Input = 0,
        Output = 1
    }
}
