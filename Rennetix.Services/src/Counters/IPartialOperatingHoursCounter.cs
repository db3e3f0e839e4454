namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type PartialOperatingHoursCounter (type marker)
    /// </summary>
    public interface IPartialOperatingHoursCounter
    {
    }
}
