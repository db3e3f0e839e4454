/*
 * Declares a member-less interface; implementers satisfy it without writing any members.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionCommunication
    {
    }
}
