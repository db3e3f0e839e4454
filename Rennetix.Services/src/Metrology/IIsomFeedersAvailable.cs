using System.Collections.Generic;

namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Data service of the list of ISOM feeders available. 
    /// </summary>
    [AttrIsLeaf]
    public interface IIsomFeedersAvailable : IValue
    {
        /// <summary>
        /// List of feeders available. 
        /// </summary>
        List<IFeederAvailable> FeedersAvailable { get; set; }

    }
}
