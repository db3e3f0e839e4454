namespace Rennetix.Services
{
    /// <summary>
    /// Number of loads
    /// </summary>
    public interface ILoadNumber : IValue
    {
        int LoadNumber { get; set; }
    }
}
