/*
 * Describes one analog output through its name, unit, output type and a long SeviceId.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Analog output
    /// </summary>
    public interface IAnalogicOutput
    {
        string Name { get; set; }

        AnalogicalIOUnit Unit { get; set; }

        AnalogicalOutputType Type { get; set; }

        long SeviceId { get; set; }
    }
}
