/*
 * Origin of an event: Equipment, Data or Server; every other name aliases one of these.
 */
namespace Ixvetia.EnergyServer.Infrastructure
{
    public enum EventSource
    {
        Equipment = 0,
        Data = 1,
        Server = 2,
        Device = Equipment,
        Variable = Data,
        DataQuality = Data,
        RemoteServer = Server
    }
}
