/*
 * Declares a member-less interface, usable only for identifying types that implement it.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionMainBreaker
    {
    }
}
