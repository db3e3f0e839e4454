/*
 * Declares a memberless interface; implementing it requires no methods or properties.
 */
namespace Rennetix.Services.Setup
{
    public interface ICfgSectionContentSNTPServer
    {
    }
}
