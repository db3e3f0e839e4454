/*
 * Gives each extension module kind an explicit code, with None = 0 as the default.
 */
namespace Rennetix.Services
{    
    public enum ExtensionModuleType
    {
        None = 0, 
        Analog = 1, 
        Communication = 2, 
        InputOutput = 3
    }
}
