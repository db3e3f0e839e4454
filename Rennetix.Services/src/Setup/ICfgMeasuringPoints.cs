using System.Collections.Generic;
using Rennetix.Services.Service.Cfg;

namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the configuration Measurment points
    /// </summary>
    [AttrIsLeaf]
    public interface ICfgMeasuringPoints : ICfgSection
    {
        /// <summary>
        /// List of points
        /// </summary>
        List<Rennetix.Services.Service.Cfg.CMeasuringPoint> Points { get; set; }
    }
}
