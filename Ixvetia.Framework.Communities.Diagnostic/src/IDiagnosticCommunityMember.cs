/*
 * Declares no members; it only marks the types that implement it.
 */
namespace Ixvetia.Framework.Communities.Diagnostic
{
    public interface IDiagnosticCommunityMember
    {
    }
}
