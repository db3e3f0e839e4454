using Rennetix.Validation;
using System.Collections.Generic;
using Rennetix.System.Silverlight;

namespace Rennetix.Services.States
{
    #region IInitialInputStates
    /// <summary>
    /// Equivalent Inputs States
    /// </summary>
    public interface IInitialInputStates : IInput, IValue
    {       
        /// <summary>
        /// Initial state of each input.
        /// </summary>
        List<IInitialInputState> InitialInputStates { get; set; }
    }
    #endregion

    #region IInitialOutputStates
    /// <summary>
    /// Equivalent OutputStates
    /// </summary>
    [AttrIsLeaf]
    public interface IInitialOutputStates : ICfg, IValue
    {
        /// <summary>
        /// Initial state of each output.
        /// </summary>
        List<IInitialOutputState> InitialOutputStates { get; set; }        
    }
    #endregion

    #region IOutputStates
    /// <summary>
    /// Equivalent OutputStates
    /// </summary>
    [AttrIsLeaf]
    public interface IOutputStates : IValue
    {
        /// <summary>
        /// Current state of each output.
        /// </summary>
        List<IOutputState> States { get; set; }
    }
    #endregion

    #region IStatusBreakerState

    [AttrIsLeaf]
    public interface IStatusBreakerState : IValue
    {
        /// <summary>
        /// Settable state of the breaker.
        /// </summary>
        StatusBreakerState StatusBreakerState { get; set; }
    }
    #endregion

    #region IStatusTripState

    [AttrIsLeaf]
    public interface IStatusTripState : IValue
    {
        /// <summary>
        /// Settable trip state.
        /// </summary>
        StatusTripState StatusTripState { get; set; }
    }
    #endregion
}
