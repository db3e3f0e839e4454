/*
 * Declares a member-less interface, usable only as a type marker for implementers.
 */
namespace Rennetix.Services
{
    public interface ICalibrateCTValues
    {
    }
}
