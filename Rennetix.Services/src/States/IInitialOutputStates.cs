using System.Collections.Generic;
using Rennetix.Services.Service.Cfg;

namespace Rennetix.Services.States
{
    /// <summary>
    /// Initial output states
    /// </summary>
    [AttrIsLeaf]
    public interface IInitialOutputStates : IValue, ICfg
    {
        /// <summary>
        /// List of the initial output states
        /// </summary>
        List<IInitialOutputState> InitialOutputStates { get; set; }
    }
}
