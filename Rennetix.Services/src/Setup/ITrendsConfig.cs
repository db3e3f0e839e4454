using System.Collections.Generic;

namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service for multiple evolution of a measure
    /// </summary>
    [AttrIsLeaf]
    public interface ITrendsConfig : IValue
    {
        /// <summary>
        /// Each evolution of a measure
        /// </summary>
        List<ITrendConfig> TrendsConfig { get; }
    }
}
