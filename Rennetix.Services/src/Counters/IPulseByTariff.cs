namespace Rennetix.Services.Counters
{
    /// <summary>
    /// Service type PulseByTariff (type marker)
    /// </summary>
    public interface IPulseByTariff
    {
    }
}
