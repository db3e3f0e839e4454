namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class DirisCommonException
    {
        public const int DataOut_of_Range = CmdResult.ERROR_CONFIG;
    }
}
