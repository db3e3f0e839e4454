/*
 * Declares an empty interface, so it can serve only as a type marker.
 */
namespace Rennetix.Services
{
    public interface IAlarmLogData
    {
    }
}
