/*
 * Exposes a read-only list of voltage event records as an IValue.
 */
namespace Rennetix.Services
{
    public interface IHistoricalOfVoltageEvents : IValue
    {
        System.Collections.Generic.List<CHistoricalOfVoltageEvents> HistoricalOfVoltageEvents { get; }
    }
}
