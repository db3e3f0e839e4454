/*
 * Commands for a remote server; the extra names alias LOGIN, GET, PUT or MKD and compare equal to
 * them, while Delete has its own value, 4.
 */
namespace Ixvetia.EnergyServer.Infrastructure
{
    public enum RemoteServerCommand
    {
        LOGIN = 0,
        GET = 1,
        PUT = 2,
        MKD = 3,
        CONNECT = LOGIN,
        Login = LOGIN,
        Get = GET,
        Transfert = GET,
        Put = PUT,
        TransfertError = PUT,
        MAKE_DIRECTORY = MKD,
        Delete = 4,
    }
}
