using Rennetix.Device;
using Rennetix.Manager;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Rennetix.Concentrator.Notifier
{
    /// <summary>
    /// Notifies the clients that a new value for a service arrived according to their registration frequency
    /// </summary>
    public class FreqNotifier : NotifierBase
    {
        /// <summary>
        /// Each client of each service has its own next due time, NotifiedDate plus FreqMilli; each
        /// pass notifies only the single client that is due earliest across the group.
        /// </summary>
        protected override void TaskThread(object groupByKey)
        {
            WaitHandle[] waitHandles = new WaitHandle[] { Concentrator.Instance.StopRequestedHandle, m_StopList[ groupByKey.ToString()], ClientsHere };
            int signaledIndex = WaitHandle.WaitAny(waitHandles);
            while (signaledIndex == 2)
            {
                Rennetix.Modules.IService minService = null;
                ClientInfo minClient = null;
                // MaxValue is the starting point, so the first client due time found always
                // replaces it.
                DateTime minDateTime = DateTime.MaxValue;
                lock (m_clients)
                {
                    foreach (Rennetix.Modules.IService s in m_clients.Keys.Where((s) => s.Activated && s.DeviceGroupByKey.ToString() == groupByKey.ToString()))
                    {
                        // retrieving mininmum frequency of registered clients
                        ClientInfo min = ServiceClientsInfos(s).OrderBy((c) => c.NotifiedDate + TimeSpan.FromMilliseconds(c.FreqMilli)).FirstOrDefault();
                        if (min != null)
                        {
                            DateTime next = min.NotifiedDate + TimeSpan.FromMilliseconds(min.FreqMilli);
                            if (next < minDateTime)
                            {
                                minService = s;
                                minClient = min;
                                minDateTime = next;
                            }
                        }
                    }
                }

                if (minService != null && minClient != null)
                {
                    DateTime now = DateTime.Now;

                    // Set to the timeout value so that an overdue client is notified straight
                    // away, without any wait.
                    signaledIndex = WaitHandle.WaitTimeout;
                    if (minDateTime > now)
                    {
                        // here we wait as to be aware an 'device/driver exiting' arrives in order to avoid this task to wait long for minClient.NotifiedDate + freq
                        signaledIndex = WaitHandle.WaitAny(waitHandles.Take(2).ToArray(), minDateTime.Subtract(now));
                    }

                    if (signaledIndex == WaitHandle.WaitTimeout)
                    {
                        // notify client that the service value is updated from service caching
                        List<object> clients = new List<object>();
                        clients.Add(minClient.ClientConx);
                        NotifyServiceUpdated(minService.DeviceName, minService.FinalServiceName, minService.GetServiceValue(), clients);
                        // Stamped after the send, so the next due time counts from this
                        // notification; for example 500 ms frequency and a send at 10:00:00.000
                        // give 10:00:00.500.
                        minClient.NotifiedDate = DateTime.Now;
                    }
                }
                else
                {
                    // will be resolved when one client added
                    Thread.Sleep(1000);
                }

                // check need to stop in order to avoid this task to continue forever if nobody registered
                signaledIndex = WaitHandle.WaitAny(waitHandles);
            }
        }
    }
}
