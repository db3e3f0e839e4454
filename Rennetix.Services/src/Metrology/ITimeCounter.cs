/*
 * Declares an empty interface; the namespace separates it from Rennetix.Services.ITimeCounter.
 */
namespace Rennetix.Services.Metrology
{
    public interface ITimeCounter
    {
    }
}
