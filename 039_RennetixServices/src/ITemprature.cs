/*
 * Pairs a read-only Celsius reading with a separate out-of-range flag, and lists several such
 * readings.
 */
using System.Collections.Generic;

namespace Rennetix.Services
{
    public interface ITemprature : IValue
    {
        double DegreeCentiGrade { get; }
        bool IsOutOfRange { get; }
    }

    public interface ITempratures : IValue
    {
        List<ITemprature> Temperatures { get; set; }
    }
}
