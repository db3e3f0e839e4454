/*
 * Declares an input value contract that holds a settable list of initial input states.
 */
using System.Collections.Generic;

namespace Rennetix.Services.States
{
    #region IInitialInputStates
    /// <summary>
    /// Equivalent Inputs States
    /// </summary>
    public interface IInitialInputStates : IInput, IValue
    {       
        /// <summary>
        /// Unlike the other value contracts in this document, this interface carries no AttrIsLeaf
        /// attribute.
        /// </summary>
        List<IInitialInputState> InitialInputStates { get; set; }
    }
    #endregion

    #region IInitialOutputStates
    #endregion

    #region IOutputStates
    #endregion

    #region IStatusBreakerState

    #endregion

    #region IStatusTripState

    #endregion
}
