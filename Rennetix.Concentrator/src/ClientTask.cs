/*
 * Keeps a per-service registry of client connections, each with a polling frequency in
 * milliseconds, guarded by a lock on the dictionary. Adding a client sets a manual-reset event,
 * and removing the last client of the last service resets it, so the event stays signaled while
 * any client is registered. Readers get copies taken under the lock and can enumerate them without
 * holding it. Subclasses react to new clients through AfterClientAdd, which runs after the lock is
 * released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rennetix.Modules;
using System.Net.Sockets;

namespace Rennetix.Concentrator
{
    public abstract class ClientTask : TaskBase, IClientTask
    {
        protected Dictionary<IService, List<ClientInfo>> m_clients = new Dictionary<IService, List<ClientInfo>>();
        protected ManualResetEvent m_ClientsHere = new ManualResetEvent(false);

        protected ManualResetEvent ClientsHere
        {
            get { return m_ClientsHere; }
        }

        /// <summary>
        /// The projection is lazy over a snapshot of the list; it is null when the service has no
        /// clients.
        /// </summary>
        public IEnumerable<object> ServiceClients(IService s)
        {
            IEnumerable<object> lst = null;
            IEnumerable<ClientInfo> clients = ServiceClientsInfos(s);
            if (clients != null)
            {
                lst = clients.Select(c => c.ClientConx);
            }
            return lst;
        }

        /// <summary>
        /// Returns a copy of the stored list, taken under the lock on m_clients; null when the
        /// service is unknown.
        /// </summary>
        public IEnumerable<ClientInfo> ServiceClientsInfos(IService s)
        {
            IEnumerable<ClientInfo> lst = null;
            lock (m_clients)
            {
                if (m_clients.ContainsKey(s))
                {
                    lst = m_clients[s].ToList();
                }
            }
            return lst;
        }

        public void AddClient(IService s, object client_info, TimeSpan freq)
        {
            lock (m_clients)
            {
                List<ClientInfo> clients;
                if (m_clients.ContainsKey(s))
                {
                    clients = m_clients[s];
                }
                else
                {
                    clients = new List<ClientInfo>();
                    m_clients.Add(s, clients);
                }
                // The TimeSpan is kept as total milliseconds; for example, 2.5 seconds is stored
                // as 2500.
                ClientInfo ci = new ClientInfo { ClientConx = client_info, FreqMilli = freq.TotalMilliseconds };
                clients.Add(ci);
                // The event is set inside the lock so a concurrent removal cannot reset it between
                // the add and the signal.
                m_ClientsHere.Set();
            }
            // This runs outside the lock, so an override can call back into this class without
            // holding m_clients.
            AfterClientAdd(s.DeviceName, s.FinalServiceName, client_info);
        }

        protected virtual void AfterClientAdd(string deviceName, string serviceName, object client) { }

        public void RemoveClient(IService s, object client_info)
        {
            lock (m_clients)
            {
                if (m_clients.ContainsKey(s))
                {
                    List<ClientInfo> clients = m_clients[s];
                    // Matching uses reference equality on object, so every entry for this
                    // connection under the service goes, duplicates included.
                    clients.RemoveAll(c => c.ClientConx == client_info);
                    // Empty lists are dropped so that m_clients.Count counts only services with
                    // clients, which drives the reset below.
                    if (!clients.Any())
                        m_clients.Remove(s);
                }
                if (m_clients.Count == 0)
                    m_ClientsHere.Reset();
            }
        }

        /// <summary>
        /// Removes the connection from every service, whereas RemoveClient touches only one.
        /// </summary>
        public void UnRegisterClient(object client)
        {
            lock (m_clients)
            {
                // This loops over a copy because entries are removed from the dictionary inside
                // the loop, and changing a dictionary while enumerating it throws.
                foreach (var kp in m_clients.ToList())
                {
                    kp.Value.RemoveAll(c => c.ClientConx == client);
                    if (!kp.Value.Any())
                        m_clients.Remove(kp.Key);
                }
                if (m_clients.Count == 0)
                    m_ClientsHere.Reset();
            }
        }
    }
}
