/*
 * Declares an interface with no members; implementing it adds no obligations.
 */
namespace Rennetix.Services.Setup
{
    public interface ICfgSectionContentCOMModule
    {
    }
}
