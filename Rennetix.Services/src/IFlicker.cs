/*
 * Exposes a single get-only flicker value as a double.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Flicker
    /// </summary>
    public interface IFlicker : IValue
    {
        double Flicker { get; }
    }
}
