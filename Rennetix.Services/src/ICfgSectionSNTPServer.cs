/*
 * Declares an empty interface that can only tag a type, not shape it.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionSNTPServer
    {
    }
}
