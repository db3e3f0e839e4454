/*
 * Declares a member-less interface that can only mark a type, never constrain behavior.
 */
namespace Rennetix.Services
{
    public interface IAvailableCfgSections
    {
    }
}
