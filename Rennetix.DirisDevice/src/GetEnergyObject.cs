/*
 * Callback type that builds a service value from a raw unsigned 64-bit energy count.
 */
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public delegate CValue GetEnergyObject(ulong energyValue);
}
