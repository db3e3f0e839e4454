/*
 * Value contract exposing a settable list of active energy meters.
 */
using System.Collections.Generic;

namespace Rennetix.Services.Energy
{
    #region IActiveEnergyMeters
    [AttrIsLeaf]
    public interface IActiveEnergyMeters : IValue
    {
        List<IActiveEnergyMeter> ActiveEnergyMeters { get; set; }
    }
    #endregion
}
