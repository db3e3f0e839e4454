/*
 * Decides whether two EnergyData items share the same logging configuration by comparing eleven
 * descriptive fields. Identity fields such as Key and ExternalId are ignored;
 * EnergyDataIdsComparer covers those. Every mismatch that Equals finds is also logged as a
 * configuration change through EnergyServerLogger.
 */
using Ixvetia.EnergyServer.Infrastructure;
using System;
using System.Collections.Generic;

namespace Ixvetia.EnergyServer.DataLogger
{
    internal class EnergyDataConfigurationComparer : IEqualityComparer<EnergyData>
    {
        public bool Equals(EnergyData item1, EnergyData item2)
        {
            // Each field is compared with !=, so a change in any single one of them, for example
            // only Unit, makes the pair unequal.
            bool notEqual = (item1.Use != item2.Use ||
                             item1.UnitMultiplier != item2.UnitMultiplier ||
                             item1.Unit != item2.Unit ||
                             item1.Type != item2.Type ||
                             item1.Path != item2.Path ||
                             item1.Name != item2.Name ||
                             item1.Device != item2.Device ||
                             item1.DeviceId != item2.DeviceId ||
                             item1.DeviceKey != item2.DeviceKey ||
                             item1.MeasurePointIndex != item2.MeasurePointIndex ||
                             item1.Fluid != item2.Fluid);

            // The entry is written on every call that finds a difference, so a Contains scan such
            // as Extensions.Difference logs once for each compared element that differs, not once
            // per changed item.
            if(notEqual)
            {
                EnergyServerLogger.Instance.Info(LogSubjects.ConfigChange, string.Format("Change detected in the configuration of the data '{0}' for the data logger.", item1.Name));
            }

            return !notEqual;
        }

        public int GetHashCode(EnergyData item)
        {
            // Hashes exactly the eleven fields that Equals compares, so items Equals treats as
            // equal get the same hash; overflow wraps silently in the default unchecked context.
            // Example: the first step gives 17*23 = 391 plus the hash of Use.
            int hash = 17;
            hash = (hash * 23) + item.Use.GetHashCode();
            hash = (hash * 23) + item.UnitMultiplier.GetHashCode();
            hash = (hash * 23) + item.Unit.GetHashCode();
            hash = (hash * 23) + item.Type.GetHashCode();
            hash = (hash * 23) + item.Path.GetHashCode();
            hash = (hash * 23) + item.Name.GetHashCode();
            hash = (hash * 23) + item.Device.GetHashCode();
            hash = (hash * 23) + item.DeviceId.GetHashCode();
            hash = (hash * 23) + item.DeviceKey.GetHashCode();
            hash = (hash * 23) + item.MeasurePointIndex.GetHashCode();
            hash = (hash * 23) + item.Fluid.GetHashCode();
            return hash;
        }
    }
}
