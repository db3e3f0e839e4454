/*
 * Maps each grabber name to the number in it, for example CT400 = 400, and no member holds 0, the
 * enum's default value.
 */
namespace Rennetix.Services
{
    public enum CurrentGrabber
    {
        CT100 = 100,
        CT250 = 250,
        CT400 = 400,
        CT600 = 600,
    }
}
