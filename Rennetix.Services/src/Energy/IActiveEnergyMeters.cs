using System.Collections.Generic;
using Rennetix.Services.Service.Cfg;

namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service de données de la liste des compteurs d'énergies actives (IEDs, compteurs). 
    /// </summary>
    [AttrIsLeaf]
    public interface IActiveEnergyMeters : IValue
    {
        /// <summary>
        /// Liste des compteurs d'énergies actives. 
        /// </summary>
        List<IActiveEnergyMeter> ActiveEnergyMeters { get; set; }
    }
}
