/*
 * Declares a member-less interface that adds no obligations to any implementing type.
 */
namespace Rennetix.Services
{
    public interface ICfgSectionLedConfiguration
    {
    }
}
