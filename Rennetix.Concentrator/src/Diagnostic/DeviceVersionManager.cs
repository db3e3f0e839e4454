/*
 * Keeps the version of each device known by reading its IProductCompatibility service. One worker
 * thread runs per driver group. It processes the group's devices once at start unless a device
 * addition has already happened, then repeats every _versionPolling interval until a stop handle
 * is signalled. Each pass selects the devices whose NeedToGetDeviceVersion reports true and reads
 * their version with a forced read. The value read is stored on the device together with the full
 * device list. OnDeviceAdded fetches a version for a newly added device at once, outside the
 * thread loop.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rennetix.Concentrator.SingDevices;

namespace Rennetix.Concentrator.Diagnostic
{
    public class DeviceVersionManager : TaskBase
    {
        /// <summary>
        /// Cleared by the first OnDeviceAdded call. After that, a thread started later skips its
        /// initial pass and first processes devices one polling interval after it starts.
        /// </summary>
        private bool _processOnLaunch = true;
        private TimeSpan _versionPolling = TimeSpan.FromMinutes(1);
        /// <summary>
        /// Starts at DateTime.MinValue, so the first RetrieveDeviceVersion call always forces a
        /// read. The field is per instance and not per group, so every group's thread updates the
        /// same timestamp.
        /// </summary>
        private DateTime _lastVersionCheck = DateTime.MinValue;
        private static ILog m_Log = LogManager.GetLogger(typeof(DeviceVersionManager));

        protected override void TaskThread(object groupByKey)
        {
            IEnumerable<BaseDevice> driverDevicesList = null;

            WaitHandle[] waitHandles = new WaitHandle[] { m_StopList[groupByKey.ToString()], Concentrator.Instance.StopRequestedHandle };
            if(_processOnLaunch)
            {
                ProcessDevicesVersion(groupByKey, driverDevicesList);
            }
            // The loop wakes every _versionPolling (one minute). It exits as soon as either stop
            // handle is signalled.
            while (WaitHandle.WaitAny(waitHandles, _versionPolling) == WaitHandle.WaitTimeout)
            {
                ProcessDevicesVersion(groupByKey, driverDevicesList);
            }
        }

        
        /// <summary>
        /// This method is used in order to stop the thread attached to this driver
        /// </summary>
        /// <param name="DriverGroupByKey"></param>
        public override void StopThread(string DriverGroupByKey)
        {
            base.StopThread(DriverGroupByKey);
        }

        public override void OnDeviceAdded(string deviceName)
        {
            BaseDevice newDevice = SingDevices.SingDevices.Instance.Devices.FirstOrDefault(item => item.Name == deviceName);
            // The null-conditional compare treats a device name that is not found as "no version
            // needed".
            if (newDevice?.NeedToGetDeviceVersion(true) == true)
            {
                GetDeviceVersion(newDevice);
            }            
            _processOnLaunch = false;
            base.OnDeviceAdded(deviceName);
        }

        private void ProcessDevicesVersion(object groupByKey, IEnumerable<BaseDevice> driverDevicesList)
        {
            try
            {
                // Filters the shared device list by comparing the driver group key strings. When
                // the group has no devices, only an info message is logged.
                driverDevicesList = SingDevices.SingDevices.Instance.Devices.Where((d) => d.DriverGroupByKey.ToString() == groupByKey.ToString());
                if (driverDevicesList != null && driverDevicesList.Count() > 0)
                {
                    RetrieveDeviceVersion(driverDevicesList);
                }
                else
                {
                    m_Log.InfoFormat("There is no devices that use this driver:{0}", groupByKey.ToString());
                }
            }
            catch (Exception ex)
            {
                m_Log.Error("Exception in the main device version thread loop catched ", ex);
            }

        }

        private void RetrieveDeviceVersion(IEnumerable<BaseDevice> driverDevicesList)
        {
            if (driverDevicesList != null)
            {
                // Forces the read when more than one polling interval has passed since the last
                // check. For example, a previous check 60.05 s ago gives 60.05 > 60, so
                // forceReadVersion is true; a check 30 s ago gives false, and only devices that
                // still need a version are read.
                bool forceReadVersion = (DateTime.Now.Subtract(_lastVersionCheck) > _versionPolling);
                var driverDevicesToProcess = driverDevicesList.Where(device => device.NeedToGetDeviceVersion(forceReadVersion));

                foreach (var device in driverDevicesToProcess)
                {
                    GetDeviceVersion(device);
                }
                // Set after every device has been read, so a slow pass delays the next forced
                // read.
                _lastVersionCheck = DateTime.Now;
            }
            else
                m_Log.ErrorFormat("Error in search in DeviceList: Device list to retrieve version for this driver is empty!");
        }       

        private CValue GetDeviceVersion(BaseDevice device)
        {
            CValue deviceVersion = null;
            string productVersionService = nameof(IProductCompatibility);

            m_Log.DebugFormat("Product Compatibility::Before reading version of Device={0}::IProductCompatibility Service={0}", device.Name, productVersionService);
            // Reads the service named after the IProductCompatibility interface, bypassing the
            // cache. A null result or a null Value counts as a failure and leaves the device
            // unchanged.
            var result = Concentrator.Instance.ReadServiceForced(device.Name, productVersionService);

            if (result?.Value != null)
            {
                deviceVersion = result.Value;
                m_Log.InfoFormat("IProductCompatibility::{0}::Success={1}::Version={2}", device, result.Success, deviceVersion);
                // Passes the whole device list along with the new version value, so the device can
                // consider the other devices while updating.
                device.UpdateDeviceVersion(deviceVersion.Value, SingDevices.SingDevices.Instance.Devices.ToList());
            }
            else
            {
                m_Log.WarnFormat("Unable to read the product version::Device={0}::Success={1}", device, result?.Success);
            }
            return deviceVersion;
        }
    }
}
