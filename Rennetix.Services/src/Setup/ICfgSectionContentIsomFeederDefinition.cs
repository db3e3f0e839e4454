using System.Collections.Generic;

namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the configuration of loads definition
    /// </summary>
    [AttrIsLeaf]
    public interface ICfgSectionContentIsomFeederDefinition : ICfgSectionLoads
    {
        /// <summary>
        /// List of CLoadDefinition
        /// </summary>
        List<CLoadDefinition> LoadValues { get; set; }

        /// <summary>
        /// List of CCTDefinition
        /// </summary>
        List<CCTDefinition> CtValues { get; set; }
    }
}
