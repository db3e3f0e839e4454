/*
 * Remote server kind, None, HTTP or FTP; the other names alias HTTP or FTP.
 */
namespace Ixvetia.EnergyServer.Infrastructure
{
    public enum RemoteServerType
    {
        None = 0,
        HTTP = 1,
        FTP = 2,
        Http = HTTP,
        Hypertext = HTTP,
        Ftp = FTP
    }
}
