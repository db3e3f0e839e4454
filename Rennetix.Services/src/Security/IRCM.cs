/*
 * Declares an interface with no members, so implementers need add nothing.
 */
namespace Rennetix.Services.Security
{
    public interface IRCM
    {
    }
}
