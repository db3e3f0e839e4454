/*
 * Declares an empty interface, distinct from IAlarm, usable only for type identity.
 */
namespace Rennetix.Services
{
    public interface IAlarms
    {
    }
}
