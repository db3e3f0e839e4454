/*
 * Declares an empty interface; it imposes no members on any implementing type.
 */
namespace Rennetix.Services
{
    public interface ICfg
    {
    }
}
