using System.Collections.Generic;

namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the configuration auto detect devices
    /// </summary>
    [AttrIsLeaf]
    public interface ICfgSectionContentAutoDetectionDevices : ICfgSectionAutoDetection
    {
        /// <summary>
        /// Devices for auto-detection; implementations may hand back null or an empty list, so
        /// callers should check both.
        /// </summary>
        List<CAutoDetectionDevice> Devices { get; set; }
    }
}
