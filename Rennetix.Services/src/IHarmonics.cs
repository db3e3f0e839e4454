/*
 * Maps each ushort key to a percentage in a SerializableDictionary; the type also carries the
 * IObsolete marker.
 */
using Ixvetia.Framework.Extension;

namespace Rennetix.Services
{
    /// <summary>
    /// Harmonics in percent
    /// </summary>
    public interface IHarmonics : IValue, IObsolete
    {
        SerializableDictionary<ushort, double> HarmonicsInPercent { get; set; }
    }
}
