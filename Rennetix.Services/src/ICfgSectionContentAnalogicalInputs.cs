/*
 * Declares an empty interface, usable only as a type marker for implementing types.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionContentAnalogicalInputs
    {
    }
}
