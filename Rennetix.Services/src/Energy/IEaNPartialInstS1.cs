namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type EaNPartialInstS1 (type marker)
    /// </summary>
    public interface IEaNPartialInstS1
    {
    }
}
