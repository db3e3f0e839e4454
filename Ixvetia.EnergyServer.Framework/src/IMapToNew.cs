/*
 * Contract for building a new target object from a source.
 */
namespace Ixvetia.EnergyServer.Framework
{
    public interface IMapToNew<TSource, TTarget>
    {
        TTarget Map(TSource source);
    }
}
