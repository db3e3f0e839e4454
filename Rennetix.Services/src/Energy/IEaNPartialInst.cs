namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type EaNPartialInst (type marker)
    /// </summary>
    public interface IEaNPartialInst
    {
    }
}
