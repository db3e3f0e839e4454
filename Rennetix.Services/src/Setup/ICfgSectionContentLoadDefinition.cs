using System.Collections.Generic;

namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the configuration of loads definition
    /// </summary>
    [AttrIsLeaf]
    public interface ICfgSectionContentLoadDefinition : ICfgSectionLoads
    {
        /// <summary>
        /// List of CLoadDefinition
        /// </summary>
        List<CLoadDefinition> LoadValues { get; set; }
    }
}
