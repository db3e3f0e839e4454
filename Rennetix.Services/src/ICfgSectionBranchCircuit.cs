/*
 * Declares an empty interface that imposes no members on types that implement it.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionBranchCircuit
    {
    }
}
