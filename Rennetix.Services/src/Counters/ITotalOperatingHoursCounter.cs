namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type TotalOperatingHoursCounter (type marker)
    /// </summary>
    public interface ITotalOperatingHoursCounter
    {
    }
}
