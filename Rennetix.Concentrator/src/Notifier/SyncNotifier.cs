/*
 * Delivers every cache update to the clients registered for that service, in producer-consumer
 * form. Launch subscribes NotifyServiceUpdated to the cache manager's ServiceUpdatedEvt. That
 * handler queues the updated service in its driver group's queue and releases that group's
 * semaphore once. Each group's worker thread waits on the semaphore, dequeues one service per
 * release, and sends the service's current value to all of its clients. Queue and semaphore are
 * created per group before that group's thread starts and removed after it stops. Both sides touch
 * the queue under the m_clients lock.
 */
using log4net;
using Rennetix.Modules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Rennetix.Concentrator.Notifier
{
    /// <summary>
    /// Notifies the clients that a new value for a service arrived
    /// </summary>
    public class SyncNotifier : NotifierBase
    {
        private ILog m_Log = LogManager.GetLogger(typeof(SyncNotifier));
        /// <summary>
        /// Queues and semaphores are keyed by the group key string. The semaphore count tracks how
        /// many services are waiting in the matching queue.
        /// </summary>
        private Dictionary<String, Queue<IService>> m_NotifyQueue = new Dictionary<String, Queue<IService>>();
        private Dictionary<String, Semaphore> m_SemaQueue = new Dictionary<String, Semaphore>();

        protected override void TaskThread(object groupByKey)
        {
            // WaitAny returns the lowest signalled index. If a stop handle and a queued item are
            // both signalled, the stop handle wins and the loop ends with items still queued.
            WaitHandle[] waitHandles = new WaitHandle[] { Concentrator.Instance.StopRequestedHandle, m_StopList[ groupByKey.ToString()], m_SemaQueue[ groupByKey.ToString()] };
            int signaledIndex = WaitHandle.WaitAny(waitHandles);
            while (signaledIndex == 2)
            {
                IService s = null;
                try
                {
                    lock (m_clients)
                    {
                        // Dequeues under the same lock the producer holds while enqueuing. A
                        // failure here is logged, s stays null, and the loop waits for the next
                        // release.
                        s = m_NotifyQueue[ groupByKey.ToString()].Dequeue();
                    }
                }catch(Exception e)
                {
                    m_Log.ErrorFormat("SyncNotifier Dequeue error : {0} ({1})", e.Message, e.InnerException?.Message);
                }
                if ( s != null)
                {

                    lock (m_clients)
                    {
                        IEnumerable<object> clients = ServiceClients(s);
                        if (clients != null)
                        {
                            // Sends the service's value as read at dispatch time. If a service was
                            // queued twice before dispatch, both notifications carry the latest
                            // value.
                            NotifyServiceUpdated(s.DeviceName, s.FinalServiceName, s.GetServiceValue(), clients.ToList());
                            IEnumerable<ClientInfo> clientsInfo = ServiceClientsInfos(s);
                            if (clientsInfo != null)
                            {
                                foreach (ClientInfo c in clientsInfo)
                                {
                                    // Records when each client was last notified. Clients are
                                    // notified from the same lock, so the client set cannot change
                                    // between the notification and this update.
                                    c.NotifiedDate = DateTime.Now;
                                }
                            }
                        }
                    }
                }
                signaledIndex = WaitHandle.WaitAny(waitHandles);
            }
        }

        public void NotifyServiceUpdated(Rennetix.Modules.IService service)
        {
            if (service != null)
            {
                lock (m_clients)
                {
                    IEnumerable<object> clients = ServiceClients(service);
                    // Services without registered clients are never queued, so their updates
                    // produce no work for the thread.
                    if (clients != null && clients.Any())
                    {
                        try
                        {
                            System.Diagnostics.Debug.WriteLine(String.Format("SyncNotifier : Dev:{0} Serv:{1} NotifyServiceUpdated (producer)", service.DeviceName, service.FinalServiceName));                            
                            // The group's queue and semaphore must exist before any service of
                            // that group is notified. They exist only between LaunchNewThread and
                            // StopThread for that group.
                            m_NotifyQueue[service.DeviceGroupByKey.ToString()].Enqueue(service);
                            // ready to deal with information
                            m_SemaQueue[service.DeviceGroupByKey.ToString()].Release(1);
                        }
                        finally
                        {
                        }
                    }
                }
            }
            else
            {
                m_Log.ErrorFormat("Service not found or not of Service type");
            }
        }

        protected override void LaunchNewThread(string groupByKey)
        {            
            // Must run before base.LaunchNewThread, because TaskThread indexes both dictionaries
            // by this key right away. Dictionary.Add throws if the key is already present. The
            // semaphore starts at 0 with an effectively unbounded maximum.
            m_SemaQueue.Add(groupByKey, new Semaphore(0, Int32.MaxValue));
            m_NotifyQueue.Add(groupByKey, new Queue<IService>());
            base.LaunchNewThread(groupByKey);
        }

        public override void StopThread(string DriverGroupByKey)
        {
            base.StopThread(DriverGroupByKey);
            // Removed after the base has signalled the thread to stop.
            m_NotifyQueue.Remove(DriverGroupByKey);
            m_SemaQueue.Remove(DriverGroupByKey);
        }

        /// <summary>
        /// Descendant start entry point
        /// </summary>
        public override void Launch()
        {
            // The subscription happens only when a cache manager exists. Without one, threads
            // still start but nothing enqueues services.
            if (Rennetix.Manager.SingManager.Instance.CacheMgr != null)
            {
                // this a synchronous notifier. we subscribe to cache for event notification
                Rennetix.Manager.SingManager.Instance.CacheMgr.ServiceUpdatedEvt += new Rennetix.Modules.Cache.ServiceUpdatedEvt(this.NotifyServiceUpdated);
            }

            base.Launch();
        }


    }
}
