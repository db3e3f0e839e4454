/*
 * Declares a member-less interface, so it can only mark a type for lookup.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionAutoDetection
    {
    }
}
