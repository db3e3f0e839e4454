/*
 * Declares a member-less interface; implementers gain a type tag and no required members.
 */
namespace Rennetix.Services
{
    public interface IAlarmLogs
    {
    }
}
