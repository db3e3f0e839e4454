/*
 * Leaf value interfaces for output and status states. The initial and current output states are
 * settable lists, and the breaker and trip states are settable single values; only the initial
 * output states also take part as configuration (ICfg).
 */
using System.Collections.Generic;

namespace Rennetix.Services.States
{
    /// <summary>
    /// Equivalent OutputStates
    /// </summary>
    [AttrIsLeaf]
    public interface IInitialOutputStates : ICfg, IValue
    {
        List<IInitialOutputState> InitialOutputStates { get; set; }        
    }
    /// <summary>
    /// Equivalent OutputStates
    /// </summary>
    [AttrIsLeaf]
    public interface IOutputStates : IValue
    {
        List<IOutputState> States { get; set; }
    }
    [AttrIsLeaf]
    public interface IStatusBreakerState : IValue
    {
        StatusBreakerState StatusBreakerState { get; set; }
    }
    [AttrIsLeaf]
    public interface IStatusTripState : IValue
    {
        StatusTripState StatusTripState { get; set; }
    }
}
