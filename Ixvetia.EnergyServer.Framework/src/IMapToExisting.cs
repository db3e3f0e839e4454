/*
 * Contract for copying data from a source into an existing target.
 */
namespace Ixvetia.EnergyServer.Framework
{
    public interface IMapToExisting<TSource, TTarget>
    {
        void Map(TSource source, TTarget target);
    }
}
