/*
 * Declares three small enums whose members count up from zero, so Dark, Yes and Eight are the
 * defaults of any unset field of these types.
 */
using System.ComponentModel.Design;

namespace Rennetix.Services
{
    public enum Contrast
    {
        Dark = 0, 
        Medium, 
        Light,
    }
    public enum DHCP
    {
        Yes = 0, 
        No
    }
    public enum DataBit
    {
        Eight = 0,
        Nine,
    }
}
