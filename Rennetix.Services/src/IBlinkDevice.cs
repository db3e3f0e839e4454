/*
 * Declares an empty interface; any class may implement it without adding members.
 */
namespace Rennetix.Services
{
    public interface IBlinkDevice
    {
    }
}
