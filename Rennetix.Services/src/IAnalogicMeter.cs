/*
 * Describes one analog meter through its enable flag, absolute value, AnalogicalIOUnit unit, and
 * minimum and maximum values.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Analog meter
    /// </summary>
    public interface IAnalogicMeter
    {
        bool Enable { get; set; }

        double AbsoluteValue { get; set; }

        AnalogicalIOUnit Unit { get; set; }

        double MinimumValue { get; set; }

        double MaximumValue { get; set; }
    }
}
