/*
 * Extends IValue with a CosPhi double that, unlike the get-only IValue members, can also be set.
 */
namespace Rennetix.Services
{
    public interface IpF : IValue
    {
        double CosPhi
        {
            get;
            set;
        }
    }
}
