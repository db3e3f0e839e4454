/*
 * Apparent power, exposed as read-only kva and va values.
 */
namespace Rennetix.Services
{
    public interface IS : IPower
    {
        double kva { get; }
        double va { get; }
    }
}
