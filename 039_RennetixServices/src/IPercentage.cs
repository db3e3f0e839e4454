/*
 * Holds one settable double percentage as an IValue.
 */
namespace Rennetix.Services
{    
    public interface IPercentage : IValue
    {
        double Percentage { get; set; }
    }
}
