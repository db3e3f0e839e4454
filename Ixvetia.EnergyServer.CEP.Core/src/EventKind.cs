/*
 * Event kinds: PointEvent uses CurrentTimeIncrement and EdgeEvent uses Insert.
 */
namespace Ixvetia.EnergyServer.CEP.Core
{
    public enum EventKind
    {
        CurrentTimeIncrement,
        Insert
    }
}
