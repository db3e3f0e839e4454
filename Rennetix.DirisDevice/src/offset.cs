namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Position of each part of the date in the seven clock registers.
    /// </summary>
    public enum offset
    {
        Day = 0,
        Month = 1,
        Year = 2,
        Hours = 3,
        Minutes = 4,
        Seconds = 5,
        Milliseconds = 6
    }
}
