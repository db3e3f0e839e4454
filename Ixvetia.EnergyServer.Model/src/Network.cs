/*
 * Lists remote server kinds and the SMTP port choices; each port member is valued as its port
 * number.
 */
namespace Ixvetia.EnergyServer.Model
{
    public enum RemoteServerType
    {
        None,
        HTTP,
        FTP,
        SMTP
    }

    public enum SMTPPort
    {
        SMTP25 = 25,
        SMTP587 = 587,
        SMTP465 = 465
    }
}
