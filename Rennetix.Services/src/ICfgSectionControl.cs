/*
 * Declares a member-less interface; implementing it adds only a type tag to a class.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionControl
    {
    }
}
