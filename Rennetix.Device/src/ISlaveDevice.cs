using System.Collections.Generic;

namespace Rennetix.Device
{
    /// <summary>
    /// This interface could be implemented by a device when it's a slave device like VM Battery or VM AC.
    /// </summary>
    public interface ISlaveDevice
    {
        /// <summary>
        /// This method is used to get the master device from the device list.
        /// </summary>
        /// <param name="deviceList">Device list where to find master device</param>
        /// <returns>Master device if found; Else null</returns>
        BaseDevice GetMasterDevice(List<BaseDevice> deviceList);

        /// <summary>
        /// This property is used to know if the device supports the merging of the master device services.
        /// </summary>
        bool AreMasterServicesMerged { get; set; }

        /// <summary>
        /// This method is used to know if one device is the master one.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        bool IsMaster(BaseDevice device);
    }
}
