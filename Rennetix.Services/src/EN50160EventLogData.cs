/*
 * Lists EN50160 event log kinds. Unknown to Trip have explicit codes 0 to 5, and NoEvent onward
 * follow implicitly as 6 to 13.
 */
namespace Rennetix.Services
{
    public enum EN50160EventLogData
    {
        Unknown = 0x00,         //0000 0000
        Swell = 0x01,           //0000 0001
        Dip = 0x02,             //0000 0010
        Interruption = 0x03,    //0000 0011
        InrushCurrent = 0x04,   //0000 0100
        Trip = 0x05,            //0000 0101
        NoEvent,
        ShortInterruption,
        Transient,
        UnlockingKeypad,
        Voltagesdip,
        Voltageswell,
        PhaseSagL1,
        Transients,
    }
}
