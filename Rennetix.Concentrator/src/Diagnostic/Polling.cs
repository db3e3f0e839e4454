/*
 * Checks whether devices are reachable. One worker thread runs per driver group and wakes every
 * second. For each device of the group that needs polling, a recent update of any of its services
 * counts as proof that the device is alive. Only when no service has been updated within the
 * device's PollingTimeout does it actively read the IDiagPolling service. The outcome is stored on
 * the device and published to SingDiagnostic as a DiagPolling carrying the device's PollingOk
 * state.
 */
using log4net;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rennetix.Concentrator.SingDevices;
using Rennetix.Device;
using Rennetix.Services.Diagnostic;

namespace Rennetix.Concentrator.Diagnostic
{
    public class Polling : TaskBase
    {
        private static ILog m_Log = LogManager.GetLogger(typeof(Polling));

        protected override void TaskThread(object groupByKey)
        {                        
            IEnumerable<BaseDevice> driverDevicesList = null;
            var waitHandles = new WaitHandle[] { m_StopList[groupByKey.ToString()], Concentrator.Instance.StopRequestedHandle };

            // A one-second tick. Exceptions raised during a tick are logged, and the loop carries
            // on with the next tick.
            while (WaitHandle.WaitAny(waitHandles, 1000) == WaitHandle.WaitTimeout)
            {
                try
                {
                    // Re-queries the devices of this group on every tick, so devices added or
                    // removed between ticks are picked up.
                    driverDevicesList = SingDevices.SingDevices.Instance.Devices.Where((d) => d.DriverGroupByKey.ToString() == groupByKey.ToString());
                    if (driverDevicesList != null && driverDevicesList.Count() > 0)
                    {
                        CheckPollingStateForDevices(driverDevicesList);
                    }
                    else
                    {
                        m_Log.InfoFormat("There is no devices that use this driver:{0}", groupByKey.ToString());
                    }
                }
                catch (Exception ex)
                {
                    m_Log.Error("Exception in the main polling thread loop catched", ex);
                }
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

        private void CheckPollingStateForDevices(IEnumerable<BaseDevice> driverDevicesList)
        {
            if (driverDevicesList != null)
            {
                // Each device is handled in its own try block, so an exception on one device does
                // not skip the remaining devices.
                foreach (var device in driverDevicesList.Where(device => device.NeedToBePolled()))
                {
                    bool polled = true;
                    try
                    {
                        // a recent update of any service means the device is alive
                        if (!device.Services.Values.Any(s => DateTime.Now.Subtract(s.LastUpdateDate(null)) < device.PollingTimeout))
                        {
                            // polled stays true unless an active read is needed. For example, with
                            // a PollingTimeout of 30 s and a service updated 12 s ago, no read
                            // happens and the device is reported as polled.
                            polled = ProcessPollingForDevice(device);
                        }
                        // The polling state is signalled on every pass, including when the device
                        // is considered alive without a read.
                        SignalPollingEvent(device, polled);
                    }
                    catch (Exception ex)
                    {
                        m_Log.Error("Exception in the CheckPollingStateForDevices catched", ex);
                    }
                }
            }
            else
                m_Log.ErrorFormat("Error in search in DeviceList: Device list to poll for this driver is empty!");
        }

        private void SignalPollingEvent(BaseDevice device, bool polled)
        {
            // The device state is updated first, so the DiagPolling built next carries the
            // PollingOk value that results from this update.
            device.UpdatePollingState(polled, SingDevices.SingDevices.Instance.Devices.ToList());
            var pollingDiagnostic = new DiagPolling(device.Name, device.PollingOk);
            SingDiagnostic.Instance.DiagnosticOccured(pollingDiagnostic);
        }

        public static bool ProcessPollingForDevice(BaseDevice device)
        {
            bool polled = false;

            m_Log.DebugFormat("Polling:: Get the service of polling for Device={0}", device.Name);
            string pollingServiceName = nameof(IDiagPolling);
                        
            m_Log.DebugFormat("Polling::Before polling reading Device={0}::PollingService={0}", device.Name, pollingServiceName);
            // Both a null result and an unsuccessful result count as a failed poll.
            var readingResult = Concentrator.Instance.ReadServicePolling(device.Name, pollingServiceName);
            if (readingResult == null || !readingResult.Success)
            {
                m_Log.WarnFormat("Polling fail for device::{0}", device);
            }
            else
            {
                polled = true;
                m_Log.DebugFormat("Polling succeed for device::{0}", device);
            }

            // Pauses 10 ms after each active poll, spacing out consecutive polling reads on the
            // same thread.
            Thread.Sleep(10);

            return polled;
        }
    }
}
