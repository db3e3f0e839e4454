namespace Rennetix.DirisDevice.Helpers
{
    /// <summary>
    /// Device-side error codes, as CmdResult codes.
    /// </summary>
    public static class DeviceErr
    {
        public const int ERR_DEV_UNABLE_TO_EXECUTE = Rennetix.Protocol.CmdResult.ERROR_COMMUNICATION;
    }
}
