/*
 * Declares meter and counter contracts, mostly IValue wrappers around lists of meter records, plus
 * per-input periodic meters and energy split by tariff.
 */
using System.Collections.Generic;

namespace Rennetix.Services
{
    public interface IActiveEnergyMeter
    {
        CEa TotalActiveEnergy { get; }
        CEa ActiveEnergy { get; }
    }

    [AttrIsLeaf]
    public interface IBillingCounters : IValue
    {
        List<CBillingCounter> BillingCounters { get; }
    }

    [AttrIsLeaf]
    public interface IImpulseCounters : IValue
    {
        List<CImpulseCounter> ImpulseCounters { get; }
    }

    public interface IInputMeters
    {
        List<CImpulseMeter> Meters { get; }
    }

    public interface IMeterValue : IValue
    {
        double MeterValue { get; set; }
        UNIT_TYPE MeterType { get; set; }
    }

    public interface IMeters : IValue
    {
        List<CMeter> Meters { get; }
    }

    public interface IPeriodicMeter
    {
        List<CImpulseMeter> Meters { get; }
        /// <summary>
        /// Weight, Enable, ExtendedUnit and InputNumber are settable, while the Meters list
        /// reference is read-only.
        /// </summary>
        double Weight { get; set; }
        bool Enable { get; set; }
        InputExtendedUnit ExtendedUnit { get; set; }
        int InputNumber { get; set; }
    }

    public interface IPeriodicMeters : IValue
    {
        List<IPeriodicMeter> PeriodicMeters { get; }
    }

    public interface IEnergyByTariff : IValue
    {
        /// <summary>
        /// TariffCount, TariffInProgress and TariffList are separate settable members, so nothing
        /// here ties TariffCount to TariffList.Count or bounds TariffInProgress.
        /// </summary>
        int TariffCount { get; set; }
        int TariffInProgress { get; set; }
        List<CValue> TariffList { get; set; }
    }

    public interface ITemporalIndexs : IValue
    {
        List<CValue> Indexs { get; set; }
    }

    public interface ICounter : IValue
    {
        int CounterValue { get; set; }
    }

    public interface ITotalValueCount : IValue
    {
        int TotalInputCount { get; set; }
    }

    public interface IEInput : IValue
    {
        /// <summary>
        /// Energy is a read-only float, unlike the double values in the other meter interfaces.
        /// </summary>
        float Energy { get; }
    }
}
