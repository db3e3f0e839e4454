/*
 * Pairs each energy kind with a ulong raw count, a double in kilo units and a ulong maximum, all
 * read-only.
 */
namespace Rennetix.Services
{
    public interface IEa : IE
    {
        ulong MaxWhValue { get; }
        double kWh { get; }
        ulong Wh { get; }
    }

    public interface IEr : IE
    {
        ulong MaxVarhValue { get; }
        double kVarh { get; }
        ulong Varh { get; }
    }

    public interface IEs : IE
    {
        ulong MaxVAhValue { get; }
        double kVAh { get; }
        ulong VAh { get; }
    }
}
