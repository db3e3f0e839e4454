/*
 * Declares an empty interface; any type may implement it without adding code.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionContentSlaveSNMP
    {
    }
}
