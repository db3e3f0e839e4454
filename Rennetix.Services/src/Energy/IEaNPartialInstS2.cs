namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type EaNPartialInstS2 (type marker)
    /// </summary>
    public interface IEaNPartialInstS2
    {
    }
}
