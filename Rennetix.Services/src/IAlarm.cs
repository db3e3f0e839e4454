/*
 * Declares a member-less interface; implementing it adds no obligations beyond the type itself.
 */
namespace Rennetix.Services
{
    public interface IAlarm
    {
    }
}
