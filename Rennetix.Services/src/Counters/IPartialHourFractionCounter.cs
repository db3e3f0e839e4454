namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type PartialHourFractionCounter (type marker)
    /// </summary>
    public interface IPartialHourFractionCounter
    {
    }
}
