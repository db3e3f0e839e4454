using System.Collections.Generic;

namespace Rennetix.Services.States
{
    /// <summary>
    /// Data service Initial Input States 
    /// </summary>
    public interface IInitialInputStates : IInput
    {
        /// <summary>
        /// Liste des valeurs d'états initiaux d'entrées. 
        /// </summary>
        List<IInitialInputState> InitialInputStates { get; set; }
    }
}
