/*
 * Declares no members; it only marks the types that implement it.
 */
namespace Ixvetia.Framework.Communities
{
    public interface ICommunityMember
    {
    }
}
