using System.Collections.Generic;

namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of  the switch test in progress state
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchTestInProgress : ICfgSectionControl
    {
        /// <summary>
        /// Test status
        /// </summary>
        List<SwitchTestInProgress> TestInProgress { get; set; }
    }
}
