/*
 * Lists hour fraction sources: RTC is 0, Input 1, COM 2, and BipState implicitly 3.
 */
namespace Rennetix.Services
{
    public enum HourFractionSource : int
    {
        RTC = 0,
        Input = 1,
        COM = 2,
        BipState,
    }
}
