using System;

namespace Rennetix.Services
{
    /// <summary>
    /// Item of a history
    /// </summary>
    public interface IHistoryItem
    {
        /// <summary>
        /// Nullable, so code that sorts or compares history items must handle a null value.
        /// </summary>
        DateTime? HistoryDateTime { get; }
    }
}
