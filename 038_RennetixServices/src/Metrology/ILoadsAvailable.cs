using System.Collections.Generic;
using Rennetix.Services.Service.Resources;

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
