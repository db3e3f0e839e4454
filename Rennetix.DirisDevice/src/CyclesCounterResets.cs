namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Bits of the cycles counter reset register.
    /// </summary>
    public enum CyclesCounterResets
    {
        TotalCyclesCounter = 0x0001
    }
}
