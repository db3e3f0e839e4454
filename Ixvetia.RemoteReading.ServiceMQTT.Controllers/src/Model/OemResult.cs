using Rennetix.Protocol;

namespace Ixvetia.RemoteReading.ServiceMQTT.Model
{
    /// <summary>
    /// Error codes of a device service read (the CmdResult codes) that the data point quality
    /// tells apart: no communication, a configuration error, and a datum the device does not hold
    /// (read as null or reserved).
    /// </summary>
    public enum OemResult
    {
        ER_NOK_ERROR = CmdResult.ERROR_CONFIG,
        ER_NOK_COM = CmdResult.ERROR_COMMUNICATION,
        ER_NOK_NO_DATA_ACTIVE = CmdResult.ERROR_RESERVED
    }
}
