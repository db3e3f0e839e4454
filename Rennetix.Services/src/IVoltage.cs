/*
 * Extends IValue with three read-only double readings, in centivolts, millivolts and volts.
 */
namespace Rennetix.Services
{
    public interface IVoltage :  IValue
    {
        double CentiVolts { get; }
        double MilliVolts { get; }
        double Volts { get; }
    }
}
