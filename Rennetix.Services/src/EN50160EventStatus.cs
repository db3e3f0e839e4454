/*
 * Stores an EN50160 event status as an int: Unactive is 0 and Active is 1.
 */
namespace Rennetix.Services
{
    public enum EN50160EventStatus
    {
        Unactive = 0x0000,
        Active = 0x0001,
    }
}
