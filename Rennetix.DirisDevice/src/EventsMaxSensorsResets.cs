namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Bits of the events reset register.
    /// </summary>
    public enum EventsMaxSensorsResets
    {
        EventsReset = 0x0001
    }
}
