/*
 * Describes a basic alarm through a string AlarmID and a boolean status.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Basic alarm
    /// </summary>
    public interface IBasicAlarm : IAlarm, IValue
    {
        string AlarmID { get; set; }

        bool Status { get; set; }
    }
}
