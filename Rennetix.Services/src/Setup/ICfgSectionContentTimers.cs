/*
 * Declares a memberless interface; implementing it adds no obligations.
 */
namespace Rennetix.Services.Setup
{
    public interface ICfgSectionContentTimers
    {
    }
}
