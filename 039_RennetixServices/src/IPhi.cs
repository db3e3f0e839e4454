/*
 * Exposes a read-only float angle in degrees as an IValue.
 */
namespace Rennetix.Services
{    
    public interface IPhi : IValue
    {
        float Degree { get; }
    }
}
