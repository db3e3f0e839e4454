namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type EaNInst (type marker)
    /// </summary>
    public interface IEaNInst
    {
    }
}
