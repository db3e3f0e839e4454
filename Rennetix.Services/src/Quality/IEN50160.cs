/*
 * Declares a member-less interface that classes can implement only as a type marker.
 */
namespace Rennetix.Services.Quality
{
    public interface IEN50160
    {
    }
}
