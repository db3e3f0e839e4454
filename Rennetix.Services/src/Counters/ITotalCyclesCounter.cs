namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type TotalCyclesCounter (type marker)
    /// </summary>
    public interface ITotalCyclesCounter
    {
    }
}
