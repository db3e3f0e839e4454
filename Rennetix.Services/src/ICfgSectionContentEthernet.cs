/*
 * Declares a member-less interface, usable only for identifying types by their interface.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionContentEthernet
    {
    }
}
