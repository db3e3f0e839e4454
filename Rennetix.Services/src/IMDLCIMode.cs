/*
 * Stores the LCI mode as an int: auto is 0 and manual is 1.
 */
namespace Rennetix.Services
{
    public enum IMDLCIMode : int
    {
        auto = 0,
        manual = 1
    }
}
