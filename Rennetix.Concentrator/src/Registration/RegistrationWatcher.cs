using log4net;
using Rennetix.Modules;
using Rennetix.Services;
using System;
using System.Linq;
using System.Threading;

namespace Rennetix.Concentrator.Registration
{
    /// <summary>
    /// Task ensuring that registered device & services are retrieved from device.
    /// For every registereddevice, each service are read according their registration frequency.
    /// if reading is ok, service frequency is set back to their configuration frequency (low polling, update on change, for example)
    /// if reading failed, service frequency is set to a lower time than their configuration frequency in order to solicite more heavily 
    /// the device which has communication issues with the DCS.
    /// </summary>
    public class RegistrationWatcher : ClientTask
    {
        private ILog m_log = LogManager.GetLogger(typeof(RegistrationWatcher));

        protected override void TaskThread(object groupByKey)
        {
            bool stopped = false;

            // The array order matters: index 0 is the global stop, 1 is this group's stop, 2 is
            // ClientsHere, and the loop only runs while index 2 is the one signaled.
            WaitHandle[] waitHandles = new WaitHandle[] { Concentrator.Instance.StopRequestedHandle, m_StopList[groupByKey.ToString()], ClientsHere };
            int signaledIndex = WaitHandle.WaitAny(waitHandles);
            // Any other result (a stop handle, or the group running out of services) ends the
            // thread for this group.
            while (signaledIndex == 2 && !stopped)
            {
                if (m_clients != null)
                {
                    IService service;
                    lock (m_clients)
                    {
                        // Picks the activated service of this group that is due soonest, that is
                        // the smallest last update plus frequency, so one thread serves every
                        // service of the group in due order.
                        service = m_clients.Keys.Where((s) => s.Activated && s.DeviceGroupByKey.ToString() == groupByKey.ToString()).OrderBy((s) => s.GetServiceValue().LastUpdateDate + s.Frequency).FirstOrDefault();
                    }

                    if (service != null)
                    {
                        int signaled = WaitHandle.WaitTimeout;
                        DateTime now = DateTime.Now;
                        DateTime next = service.GetServiceValue().LastUpdateDate + service.Frequency;
                        // A service already overdue is read at once, with no wait.
                        if (next > now)
                        {
                            System.Diagnostics.Debug.WriteLine(String.Format("Watcher : wait for {0} seconds", (next - now).TotalSeconds));
    
                            // here we wait as to be aware if a Concentrator.Instance.StopRequestedHandle or 
                            // an 'device/driver exiting' arrives in order to avoid this task to be locked up until next!=now
                            signaled = WaitHandle.WaitAny(waitHandles.Take(2).ToArray(), next - now);
                        }

                        // Reaching this point without the timeout means a stop was signaled, so
                        // the read is skipped and the WaitAny at the bottom of the loop decides
                        // whether to exit.
                        if (signaled == WaitHandle.WaitTimeout)
                        {
                            ICmdResult result = Concentrator.Instance.ReadServiceForced(service.DeviceName, service.FinalServiceName);
                            if (result != null && result.Success)
                            {
                                // reset freq to registration one
                                service.Frequency = service.ConfigFrequency;
                            }
                            else
                            {
                                // result may be null here, hence the null-conditional access when
                                // logging.
                                m_log.ErrorFormat("Watcher Reading Operation failed : {0} {1}", result?.ErrorCode, result?.ErrorInfo);
                                // for fast device diag & recover, reading device with a low freq. configured
                                m_log.ErrorFormat("Watcher switches to ErrorFrequency : {0}",service.OnErrorFrequency.ToString());
                                // The shorter error frequency makes this service come up again
                                // sooner in the ordering above, until a successful read restores
                                // ConfigFrequency.
                                service.Frequency = service.OnErrorFrequency;
                            }
                        }
                    } // else there was no service available (all connections dropped) 
                    else
                    {
                        // No activated service is left, but the group still has registered
                        // services: the thread keeps looping. It stops only when the group has no
                        // services at all.
                        lock (m_clients)
                        {
                            if (!m_clients.Keys.Where((s) => s.DeviceGroupByKey.ToString() == groupByKey.ToString()).Any())
                            {
                                // error
                                stopped = true;
                            }
                        }
                    }
                }
                // The thread goes round again only while ClientsHere stays signaled.
                signaledIndex = WaitHandle.WaitAny(waitHandles);
            }

        }
    }
}
