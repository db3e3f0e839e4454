namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type EaPPartialInst (type marker)
    /// </summary>
    public interface IEaPPartialInst
    {
    }
}
