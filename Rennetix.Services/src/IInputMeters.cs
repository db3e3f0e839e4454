using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// Meters of an input
    /// </summary>
    public interface IInputMeters
    {
        List<CImpulseMeter> Meters { get; }
    }
}
