/*
 * Declares an empty interface in the Generic namespace, usable only as a type marker.
 */
namespace Rennetix.Services.Generic
{
    public interface IReadProtocol
    {
    }
}
