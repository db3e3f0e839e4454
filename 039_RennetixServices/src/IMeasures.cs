/*
 * Declares one interface per measured quantity, each extending IValue with the properties that
 * carry its number, some in several units.
 */
using System;

namespace Rennetix.Services
{
    public interface IAh : IValue
    {
        double Ah { get; set; }
    }

    public interface ICrestFactor : IValue
    {
        double CrestFactor { get; set; }
    }

    public interface IError : IValue
    {
        /// <summary>
        /// Percentage here is a read-only float, unlike the settable double in IPercentage.
        /// </summary>
        float Percentage { get; }
    }

    public interface IFlicker : IValue
    {
        double Flicker { get; }
    }

    public interface IFreq : IValue
    {
        double Hz { get; }
        double CentiHz { get; }
    }

    public interface IHarmonicRanks : IValue
    {
        /// <summary>
        /// Harmonic percentages are keyed by ushort rank, so a rank can range from 0 to 65535.
        /// </summary>
        CCustomDictionary<ushort, double> HarmonicsInPercent { get; set; }
    }

    public interface II : IValue
    {
        double Amps { get; }
        double MilliAmps { get; }
    }

    public interface IInterHarmonicsTension : IInterHarmonics, IValue
    {
        /// <summary>
        /// Interharmonic values form a settable CU array, which can be replaced as a whole.
        /// </summary>
        CU[] InterHarmoValues { get; set; }
    }

    public interface IKFactor : IValue
    {
        double KFactor { get; set; }
    }

    public interface IMinutes : IValue
    {
        double Minutes { get; }
    }

    public interface IPhaseShift : IValue
    {
        double Degree { get; set; }
    }

    public interface ITHD : IValue
    {
        double Percent { get; }
    }

    public interface IVoltage : IValue
    {
        double CentiVolts { get; }
        double MilliVolts { get; }
        double Volts { get; }
    }

    [AttrIsLeaf]
    public interface IVoltageUnbalance : IValue
    {
        /// <summary>
        /// Both the raw unbalance value and its percentage are read-only.
        /// </summary>
        double VoltageUnbalanceValue { get; }
        double Percent { get; }
    }

    public interface IpF : IValue
    {
        double CosPhi { get; set; }
    }

    public interface IOnOff : IValue
    {
        bool IsOn { get; }
    }

    public interface IVersion : IValue
    {
        string Version { get; }
    }

    public interface ITimeSpan : IValue
    {
        /// <summary>
        /// TimeSpanValue is nullable and settable, so callers can clear it by assigning null.
        /// </summary>
        TimeSpan? TimeSpanValue { get; set; }
    }
}
