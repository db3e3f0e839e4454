/*
 * Declares an interface with no members; implementers gain no required methods.
 */
namespace Rennetix.Services.Setup
{
    public interface ICfgSectionContentInrushEvents
    {
    }
}
