namespace Rennetix.Services
{
    /// <summary>
    /// K factor
    /// </summary>
    public interface IKFactor : IValue
    {
        double KFactor { get; set; }
    }
}
