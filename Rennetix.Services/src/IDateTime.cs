using System;

namespace Rennetix.Services
{
    /// <summary>
    /// Date and time value
    /// </summary>
    public interface IDateTime : IValue
    {
        /// <summary>
        /// Nullable: check HasValue before reading Value, which throws InvalidOperationException
        /// when empty.
        /// </summary>
        DateTime? DateTimeValue { get; }
    }
}
