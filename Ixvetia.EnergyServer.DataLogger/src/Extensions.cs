/*
 * Helpers for the data logger: one reads the point index of a MeasuringPointRas according to its
 * attribute, and the other takes a list difference driven by a caller-supplied equality comparer.
 */
namespace Ixvetia.EnergyServer.DataLogger
{
    using Ixvetia.EnergyServer.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal static class Extensions
    {
        public static int MeasuringPointIndex(this MeasuringPointRas source)
        {
            int result = 0;
            // Attributes is compared with ==, so only exactly IsIndexed gives Index and only
            // exactly IsLoadSpecific gives Load; any other value gives 0.
            if (source.Attributes == MeasuringPointRas.MeasuringPointsAttributes.IsIndexed)
            {
                result = source.Index;
            }
            else
            {
                result = source.Attributes == MeasuringPointRas.MeasuringPointsAttributes.IsLoadSpecific ? source.Load : 0;
            }
            return result;
        }

        /// <summary>
        /// The items of source that other does not hold, duplicates kept, in source order.
        /// </summary>
        public static List<T> Difference<T>(this IEnumerable<T> source, IEnumerable<T> other, IEqualityComparer<T> comparer)
        {
            // Other is enumerated again for each source item, so the work grows with the product
            // of both sizes, and a comparer that logs in Equals logs during each scan.
            return source.Where(item => !other.Contains(item, comparer)).ToList();
        }
    }
}
