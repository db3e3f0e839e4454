namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Bits of the genset counters reset register.
    /// </summary>
    public enum GensetCountersResets
    {
        ManualResetEngineStarts = 0x0001,
        EngineRunTimer = 0x0002,
        EngineRunTimerOnLoad = 0x0004
    }
}
