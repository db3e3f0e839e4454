namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public static class SERVICE_ERROR
    {
        public const int FONCTIONNEMENT_KO = CmdResult.ERROR_COMMUNICATION;
        public const int PARAMETRES_INCORRECTES = CmdResult.ERROR_CONFIG;
    }
}
