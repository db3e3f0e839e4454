/*
 * Holds a single settable percentage value as a double.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Percentage
    /// </summary>
    public interface IPercentage : IValue
    {
        double Percentage { get; set; }
    }
}
