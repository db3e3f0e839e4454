/*
 * Declares an empty interface, distinct from Rennetix.Services.Metrology.ITimeCounter despite
 * sharing its name.
 */
namespace Rennetix.Services
{
    public interface ITimeCounter
    {
    }
}
