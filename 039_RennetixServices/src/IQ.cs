/*
 * Reactive power; @var uses the verbatim prefix, so callers simply write .var.
 */
namespace Rennetix.Services
{
    public interface IQ : IPower
    {
        double kvar { get; }
        double @var { get; set; }
    }
}
