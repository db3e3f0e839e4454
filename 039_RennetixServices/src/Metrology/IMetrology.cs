using System;
using System.Collections.Generic;

namespace Rennetix.Services.Metrology
{
    #region ILoadsAvailable
    /// <summary>
    /// Type de charge disponible
    /// </summary>
    [AttrIsLeaf]
    public interface ILoadsAvailable : IValue
    {
        /// <summary>
        /// Load types the device makes available.
        /// </summary>
        List<ILoadAvailable> LoadsAvailable { get; set; }
    }
    #endregion

    #region IMultiFluidsAvailable
    /// <summary>
    /// Multi fluid disponible
    /// </summary>
    [AttrIsLeaf]
    public interface IMultiFluidsAvailable : IValue
    {
        /// <summary>
        /// Multi-fluid channels the device makes available; the list is settable as a whole.
        /// </summary>
        List<IMultiFluidAvailable> MultiFluidsAvailable { get; set; }
    }
    #endregion
}
