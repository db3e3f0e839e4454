/*
 * Declares an interface with no members; implementing it requires no methods.
 */
namespace Rennetix.Services.Setup
{
    public interface ISwitchLoadPowerMonitoring
    {
    }
}
