namespace Ixvetia.EnergyServer.DataLogger
{
    using System.Collections.Generic;

    /// <summary>
    /// EnergyDataIdsComparer
    /// </summary>
    internal class EnergyDataIdsComparer : IEqualityComparer<EnergyData>
    {
        /// <summary>
        /// Determines whether the specified  items are equal.
        /// </summary>
        /// <param name="item1">The item1.</param>
        /// <param name="item2">The item2.</param>
        /// <returns></returns>
        public bool Equals(EnergyData item1, EnergyData item2)
        {
            // Two items are the same data when both Key and ExternalId match; all other fields are
            // ignored.
            bool notEqual = (item1.Key != item2.Key || item1.ExternalId != item2.ExternalId);
            return !notEqual;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public int GetHashCode(EnergyData item)
        {
            // Uses the same two fields as Equals so equal items hash alike. Both must be non-null,
            // otherwise GetHashCode throws.
            int hash = 17;
            hash = (hash * 23) + item.Key.GetHashCode();
            hash = (hash * 23) + item.ExternalId.GetHashCode();
            return hash;
        }
    }
}
