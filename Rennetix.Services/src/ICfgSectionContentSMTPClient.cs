/*
 * Declares an empty interface; implementing it requires no members from the type.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionContentSMTPClient
    {
    }
}
