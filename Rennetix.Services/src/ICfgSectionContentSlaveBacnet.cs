/*
 * Declares a member-less interface that can only tag a type, not shape it.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionContentSlaveBacnet
    {
    }
}
