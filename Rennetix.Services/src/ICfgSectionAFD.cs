/*
 * Declares an empty interface; implementing it adds a type tag and nothing else.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionAFD
    {
    }
}
