namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class CMD_ERROR
    {
        public const int pas_de_traitement = CmdResult.ERROR_COMMUNICATION;
    }
}
