/*
 * Declares an empty interface, usable only as a marker on implementing types.
 */
namespace Rennetix.Services
{
    public interface IEN50160EventCurvesDates
    {
    }
}
