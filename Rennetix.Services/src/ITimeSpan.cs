using System;

namespace Rennetix.Services
{
    /// <summary>
    /// Time span value
    /// </summary>
    public interface ITimeSpan : IValue
    {
        /// <summary>
        /// Nullable, and null is distinct from TimeSpan.Zero, so check HasValue first.
        /// </summary>
        TimeSpan? TimeSpanValue { get; set; }
    }
}
