namespace Rennetix.Services
{
    /// <summary>
    /// Number of multi-fluid inputs
    /// </summary>
    public interface IMultiFluidNumber : IValue
    {
        int MultiFluidNumber { get; set; }
    }
}
