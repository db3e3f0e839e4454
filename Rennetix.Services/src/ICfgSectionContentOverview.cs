/*
 * Declares an empty interface; implementing it adds only a type tag to a class.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionContentOverview
    {
    }
}
