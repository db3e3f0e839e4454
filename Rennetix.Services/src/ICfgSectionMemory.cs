/*
 * Declares an empty interface; it can mark types but defines no behavior.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionMemory
    {
    }
}
