/*
 * Severity levels for events, numbered 0 to 4, Information through CLEAR.
 */
namespace Ixvetia.EnergyServer.Infrastructure
{
    public enum EventGravity
    {
        Information = 0,
        Warning = 1,
        Error = 2,
        Event = 3,
        CLEAR = 4
    }
}
