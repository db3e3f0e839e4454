/*
 * Declares an empty interface, so implementing types need provide nothing.
 */
namespace Rennetix.Services.Setup
{
    public interface ICfgSectionContentCommunication
    {
    }
}
