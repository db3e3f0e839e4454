using Rennetix.Validation;
using System.Collections.Generic;
using Rennetix.System.Silverlight;

namespace Rennetix.Services.Energy
{
    #region IActiveEnergyMeters
    /// <summary>
    /// Leaf node holding the list of active energy meters.
    /// </summary>
    [AttrIsLeaf]
    public interface IActiveEnergyMeters : IValue
    {
        List<IActiveEnergyMeter> ActiveEnergyMeters { get; set; }
    }
    #endregion
}
