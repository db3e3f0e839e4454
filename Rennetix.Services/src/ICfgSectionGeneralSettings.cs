/*
 * Declares an empty interface, usable only as a type marker for implementers.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionGeneralSettings
    {
    }
}
