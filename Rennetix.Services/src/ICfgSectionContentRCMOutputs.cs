/*
 * Declares a member-less interface; it can mark types but defines no behavior.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionContentRCMOutputs
    {
    }
}
