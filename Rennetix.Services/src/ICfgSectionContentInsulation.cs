/*
 * Declares a member-less interface; any type may implement it without adding code.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionContentInsulation
    {
    }
}
