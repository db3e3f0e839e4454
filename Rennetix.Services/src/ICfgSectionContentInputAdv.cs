/*
 * Declares a member-less interface; implementing it requires no members from the type.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionContentInputAdv
    {
    }
}
