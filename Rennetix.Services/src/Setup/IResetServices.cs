using System.Collections.Generic;

namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the list of services to reset
    /// </summary>
    [AttrIsLeaf]
    public interface IResetServices : ICfg, IValue
    {
        /// <summary>
        /// List of the services that can be reset
        /// </summary>
        List<IResetService> AvailableValues { get; }

        /// <summary>
        /// List of services to reset
        /// </summary>
        List<IResetService> SelectedValues { get; set; }
    }
}
