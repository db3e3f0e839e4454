/*
 * Stores the HRG network status as an int flag: No is 0 and Yes is 1.
 */
namespace Rennetix.Services
{
    public enum HRGNetworkStatus : int
    {
        No = 0x0000,
        Yes = 0x0001
    }
}
