using System.Collections.Generic;

namespace Rennetix.Device
{
    /// <summary>
    /// This interface is used can be applied to a master device like STSI or IO³ to get its slaves devices.
    /// </summary>
    public interface IMasterDevice
    {
        /// <summary>
        /// This method is called to get the slaves devices of a master device like STSI or IO³.
        /// </summary>
        /// <param name="deviceList">Device list where to find slaves devices</param>
        /// <returns>Tree of slaves devices.</returns>
        List<BaseDevice> GetSlavesDevices(List<BaseDevice> deviceList);
    }
}
