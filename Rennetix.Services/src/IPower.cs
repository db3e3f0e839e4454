/*
 * Extends IValue without adding members, so implementers need only satisfy IValue.
 */
namespace Rennetix.Services
{
    public interface IPower : IValue
    {
    }
}
