using System.Collections.Generic;

namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Data service of the list of loads available. 
    /// </summary>
    [AttrIsLeaf]
    public interface ILoadsAvailable : IValue
    {
        /// <summary>
        /// List of loads available. 
        /// </summary>
        List<ILoadAvailable> LoadsAvailable { get; set; }

    }
}
