namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum eCmdRetCode
    {
        READ_KO = CmdResult.ERROR_COMMUNICATION,
        WRITE_OTHER_NOK = CmdResult.ERROR_COMMUNICATION
    }
}
