using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// List of states
    /// </summary>
    public interface IStates : IValue
    {
        /// <summary>
        /// The list is settable, so callers may replace it or change its contents.
        /// </summary>
        List<IState> States { get; set; }
    }
}
