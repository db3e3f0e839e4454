/*
 * Declares an empty interface; it defines no members for implementers to supply.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionContentQualityEvents
    {
    }
}
