namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class GenericServiceError
    {
        public const int SERVICE_ERROR_INVALID_PARAM = CmdResult.ERROR_CONFIG;
        public const int SERVICE_ERROR_READING_DEVICE = CmdResult.ERROR_COMMUNICATION;
        public const string UNABLE_TO_READ_THE_DATA = "Unable to read the data";
    }
}
