/*
 * Declares a member-less interface, so implementing types gain only a type tag.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionNetwork
    {
    }
}
