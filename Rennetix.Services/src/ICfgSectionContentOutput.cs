/*
 * Declares a member-less interface that imposes no members on its implementers.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionContentOutput
    {
    }
}
