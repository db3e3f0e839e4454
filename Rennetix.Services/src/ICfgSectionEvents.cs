/*
 * Declares an empty interface, usable only to identify a type by interface.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionEvents
    {
    }
}
