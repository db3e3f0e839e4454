/*
 * Declares a memberless interface; implementers gain no required methods or properties.
 */
namespace Rennetix.Services.Setup
{
    public interface ICfgSectionContentNetwork
    {
    }
}
