/*
 * Declares an empty interface; implementing it contributes a type tag and nothing more.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionLoads
    {
    }
}
