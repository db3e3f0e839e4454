using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// Availability of a list of states
    /// </summary>
    public interface IStatesAvailable : IValue, IInput
    {
        List<IStateAvailable> StatesAvailable { get; set; }
    }
}
