/*
 * Exposes a temperature in degrees centigrade, along with a flag that marks readings outside the
 * valid range.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Temperature
    /// </summary>
    public interface ITemprature : IValue
    {
        double DegreeCentiGrade { get; }

        bool IsOutOfRange { get; }
    }
}
