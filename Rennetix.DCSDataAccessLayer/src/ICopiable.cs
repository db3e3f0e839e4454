/*
 * Declares the Copy contract that the model classes implement to duplicate themselves.
 */
namespace Rennetix.DCSDataAccessLayer
{
    public interface ICopiable<T> where T : class
    {
        T Copy();
    }
}
