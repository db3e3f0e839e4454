using System.Collections.Generic;

namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Data service of the list of MULTIFLUIDS available. 
    /// </summary>
    [AttrIsLeaf]
    public interface IMultiFluidsAvailable : IValue
    {
        /// <summary>
        /// List of MULTIFLUIDS available. 
        /// </summary>
        List<IMultiFluidAvailable> MultiFluidsAvailable { get; set; }

    }
}
