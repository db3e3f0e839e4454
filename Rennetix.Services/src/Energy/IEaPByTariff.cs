namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type EaPByTariff (type marker)
    /// </summary>
    public interface IEaPByTariff
    {
    }
}
