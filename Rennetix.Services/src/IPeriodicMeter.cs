/*
 * Describes the periodic meters of one input: its CImpulseMeter list, weight, enable flag,
 * extended unit and input number.
 */
using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// Periodic meter of an input
    /// </summary>
    public interface IPeriodicMeter
    {
        List<CImpulseMeter> Meters { get; }

        double Weight { get; set; }

        bool Enable { get; set; }

        InputExtendedUnit ExtendedUnit { get; set; }

        int InputNumber { get; set; }
    }
}
