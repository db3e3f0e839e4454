/*
 * Stores the noise setting as an int: normal is 0 and high is 1.
 */
namespace Rennetix.Services
{
    public enum IMDNoise : int
    {
        normal = 0,
        high = 1
    }
}
