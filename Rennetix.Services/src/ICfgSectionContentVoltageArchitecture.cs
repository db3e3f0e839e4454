/*
 * Declares an empty interface that imposes no members on its implementers.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionContentVoltageArchitecture
    {
    }
}
