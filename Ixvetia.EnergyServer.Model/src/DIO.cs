/*
 * Enumerates serial line settings whose numeric values equal the rate in baud or the number of
 * data bits, so casting a member to int gives the setting itself.
 */
namespace Ixvetia.EnergyServer.Model
{
    public enum BaudRate
    {
        Baud300 = 300,
        Baud600 = 600,
        Baud1200 = 1200,
        Baud2400 = 2400,
        Baud4800 = 4800,
        Baud9600 = 9600,
        Baud19200 = 19200,
        Baud38400 = 38400,
        Baud57600 = 57600,
        Baud115200 = 115200,
    }

    public enum DataBits
    {
        Seven = 7,
        Eight = 8,
    }
}
