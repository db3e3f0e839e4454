/*
 * Describes analog meters, each with an enable flag, a value, a unit and minimum and maximum
 * bounds, and named analog outputs. Each group sits in a settable list under an IValue wrapper.
 */
using System;
using System.Collections.Generic;

namespace Rennetix.Services
{
    public interface IAnalogicMeter
    {
        bool Enable { get; set; }
        double AbsoluteValue { get; set; }
        AnalogicalIOUnit Unit { get; set; }
        /// <summary>
        /// Nothing in the interface requires MinimumValue to be at most MaximumValue, or
        /// AbsoluteValue to lie between them.
        /// </summary>
        double MinimumValue { get; set; }
        double MaximumValue { get; set; }
    }

    public interface IAnalogicMeters : IValue
    {
        List<IAnalogicMeter> Meters { get; set; }
    }

    public interface IAnalogicOutput
    {
        string Name { get; set; }
        AnalogicalIOUnit Unit { get; set; }
        AnalogicalOutputType Type { get; set; }
        long SeviceId { get; set; }
    }

    public interface IAnalogicOutputs : IValue
    {
        List<IAnalogicOutput> OutputMeters { get; set; }
    }
}
