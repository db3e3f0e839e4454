namespace Rennetix.Services
{
    /// <summary>
    /// Crest factor
    /// </summary>
    public interface ICrestFactor : IValue
    {
        double CrestFactor { get; set; }
    }
}
