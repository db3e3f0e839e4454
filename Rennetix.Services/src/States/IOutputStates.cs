using System.Collections.Generic;

namespace Rennetix.Services.States
{
    /// <summary>
    /// Input Data service for the services with a list of boolean value
    /// </summary>
    [AttrIsLeaf]
    public interface IOutputStates : IValue
    {
        /// <summary>
        /// List of Boolean Value
        /// </summary>
        List<IOutputState> States { get; set; } 
    }
}
