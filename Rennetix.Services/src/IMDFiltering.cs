/*
 * Stores the filtering setting as an int: low is 0 and high is 1.
 */
namespace Rennetix.Services
{
    public enum IMDFiltering : int
    {
        low = 0,
        high = 1
    }
}
