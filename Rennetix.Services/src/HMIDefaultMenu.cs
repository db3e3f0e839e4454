/*
 * Lists the default HMI menu choices. PulseMeters to System are 0 to 4, and the later names take 5
 * to 10 implicitly.
 */
namespace Rennetix.Services
{
    public enum HMIDefaultMenu : int
    {
        PulseMeters = 0,
        LogicalState = 1,
        AnalogValues = 2,
        Alarms = 3,
        System = 4,
        DefaultMenu_Backlight,
        Energy,
        Fundamental,
        PQSummary,
        Power,
        ssMyscreens,
    }
}
