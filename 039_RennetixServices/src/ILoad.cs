/*
 * Numbers loads from 0 to 4, with Unknown last, and exposes a settable load percentage.
 */
namespace Rennetix.Services
{
    public enum LoadNumber
    {
        Load1,
        Load2,
        Load3,
        Load4,
        Unknown,
    }

    public interface ILoadRate : IValue
    {
        double Percentage { get; set; }
    }
}
