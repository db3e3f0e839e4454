
/*
 * Enum codes for switch alarm and fault commands, nominal frequency and operating mode. Every
 * member is given its number explicitly, starting at zero, so the numeric values stay fixed if
 * members are reordered.
 */
namespace Rennetix.Services
{
    public enum SwitchCommandAlarm
    {
        SetRTE = 0,
        ClearTOF = 1,
        SetTOF = 2,
        SetTOL = 3,
        SetEOF = 4,
        SetEOL = 5,
        ClearEOF = 6,
        ClearEOL = 7,
        ClearAlarmsFaults = 8,
        SetExternalFault1 = 9,
        SetExternalFault2 = 10,
        SetExternalAlarm1 = 11,
        SetExternalAlarm2 = 12,
    }
    public enum SwitchFNom
    {
        Hz50 = 0,
        Hz60 = 1,
    }
    public enum SwitchOperatingMode
    {
        None = 0,
        Auto = 1,
        Inhibit = 2,
        RemoteControl = 3,
        Manual = 4,
        Locked = 5,
    }
}
