/*
 * Contract for types that return an independent copy of themselves.
 */
namespace Rennetix.ScheduleDataAccessLayer
{
    public interface ICopiable<T> where T : class
    {
        T Copy();
    }
}
