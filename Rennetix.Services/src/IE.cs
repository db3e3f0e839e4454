/*
 * Declares an interface with no members, so it serves only as a type.
 */
namespace Rennetix.Services
{
    public interface IE
    {
    }
}
