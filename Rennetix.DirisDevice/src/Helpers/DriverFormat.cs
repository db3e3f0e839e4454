namespace Rennetix.DirisDevice.Helpers
{
    /// <summary>
    /// Whether the device registers must be unlocked before a write (the device's unlock flag).
    /// </summary>
    public enum DriverFormat
    {
        REQUIRED_NO = 0,
        REQUIRED_YES = 1
    }
}
