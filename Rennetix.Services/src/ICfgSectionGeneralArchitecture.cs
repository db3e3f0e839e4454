/*
 * Declares a member-less interface; it defines no members for implementers to supply.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionGeneralArchitecture
    {
    }
}
