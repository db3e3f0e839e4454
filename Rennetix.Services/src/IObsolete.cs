/*
 * Declares an empty interface that adds no obligations to any implementing type.
 */
namespace Rennetix.Services
{
    public interface IObsolete
    {
    }
}
