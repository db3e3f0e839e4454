/*
 * Lists recorded event kinds. Swell to Unknown are 0 to 3, and ALARM_ON_PARTICIPATION_ABNORMAL
 * onward continue implicitly as 4 to 9.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Types of events recorded
    /// </summary>
    public enum EventType: int
    {
        Swell = 0,

        Dip = 1,

        Inter = 2,

        Unknown = 3,
        ALARM_ON_PARTICIPATION_ABNORMAL,
        ALARM_ON_PARTICIPATION_NORMAL,
        ALARM_ON_SS_DURATION,
        Interrupt,
        NONE,
        Voltage,
    }
}
