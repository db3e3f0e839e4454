/*
 * Declares an empty interface in the Input namespace, usable only as a marker.
 */
namespace Rennetix.Services.Input
{
    public interface IAnalogicInputMeters
    {
    }
}
