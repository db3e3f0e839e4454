namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class Enums
    {
        public enum CmdResultKo
        {
            ErrorReadProtocol = CmdResult.ERROR_COMMUNICATION,
            ErrorWriteProtocol = CmdResult.ERROR_COMMUNICATION
        }
    }
}
