namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type EaPInst (type marker)
    /// </summary>
    public interface IEaPInst
    {
    }
}
