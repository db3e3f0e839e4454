namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;

    /// <summary>
    /// Error codes of the device services, as CmdResult codes.
    /// </summary>
    public enum CMD_ERROR
    {
        pas_de_traitement = CmdResult.ERROR_COMMUNICATION
    }
}
