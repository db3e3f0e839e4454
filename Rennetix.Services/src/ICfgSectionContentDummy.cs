/*
 * Declares an empty interface; implementing it contributes only a type tag, no members.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionContentDummy
    {
    }
}
