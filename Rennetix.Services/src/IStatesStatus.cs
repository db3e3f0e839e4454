using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// Status of a list of states
    /// </summary>
    public interface IStatesStatus : IValue
    {
        List<IStateStatus> StatesStatus { get; set; }
    }
}
