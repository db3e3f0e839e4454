namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum SERVICE_ERROR
    {
        FONCTIONNEMENT_KO = CmdResult.ERROR_COMMUNICATION,
        PARAMETRES_INCORRECTES = CmdResult.ERROR_CONFIG
    }
}
