using log4net;
using Rennetix.Services.Diagnostic;
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Modules;

namespace Rennetix.Concentrator.Diagnostic
{
    public delegate void DiagnosticEvent(IDiagnostic new_value, List<object> clients);

    public interface IDiagnosticMgt
    {
        event DiagnosticEvent diagnosticOccured;

        void DiagnosticOccured(IDiagnostic diag_value);
        void Register(Type diag_type, object client);
        void UnRegister(Type diag_type, object client);
        void UnRegisterClient(object client);
    }

    /// <summary>
    /// Diagnostic manager entry point. Singleton class to manage diagnostic operation.
    /// dispatcher of diagnostic value information
    /// clients registration (fitted with interested diagnostic for subscription) 
    /// </summary>
    public class SingDiagnostic : IDiagnosticMgt
    {
        /// <summary>
        /// subscribed clients list accessed by key : Type of diagnostic to dispatch to
        /// </summary>
        private Dictionary<Type,List<object>> m_clients;

        /// <summary>
        /// Created lazily without a lock, so two threads getting Instance at the same moment could
        /// each create an instance.
        /// </summary>
        private static SingDiagnostic m_Instance = null;
        private SingDiagnostic()
        {
            m_clients = new Dictionary<Type, List<object>>();
        }

        /// <summary>
        /// Unique instance entry point
        /// </summary>
        public static SingDiagnostic Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new SingDiagnostic();                    
                }
                return m_Instance;
            }
        }
        
        /// <summary>
        /// Event definition of diagnostic occurance event 
        /// </summary>
        public event DiagnosticEvent diagnosticOccured;

        /// <summary>
        /// Transmitting diagnostic value and clients registered
        /// </summary>
        /// <param name="diag_value"></param>
        public void DiagnosticOccured(IDiagnostic diag_value)
        {
            List<List<object>> clientslist;
            lock (m_clients)
            {
                // Matches by assignability, so a client registered for a base type or an interface
                // also receives derived diagnostics.
                clientslist = m_clients.Where(c => c.Key.IsAssignableFrom(diag_value.GetType()))
                    .Select(c => c.Value).ToList();
            }
            // sending event once per registered diagnostic type matching the value
            foreach (var items in clientslist )
            {
                // Raised outside the lock with no null check, so a subscriber must exist before
                // any diagnostic is sent; a value matching several registered types is raised once
                // for each list.
                diagnosticOccured(diag_value, items);
            }
        }

        /// <summary>
        /// Clients registrations according to interested key (ie: Diagnostic type)
        /// </summary>
        /// <param name="diag_type">diagnostic type</param>
        /// <param name="client">client object reference</param>
        public void Register(Type diag_type, object client)
        {
            lock (m_clients)
            {
                if (m_clients.Keys.Contains(diag_type))
                {
                    List<object> l = m_clients[diag_type];
                    if (l != null)
                    {
                        // The same client is added again if it registers twice, and so it gets the
                        // event twice within that list.
                        l.Add(client);
                    }
                }
                else
                {
                    List<object> l = new List<object>();
                    l.Add(client);
                    m_clients.Add(diag_type, l);
                }
            }
        }

        /// <summary>
        /// Clients unregistration according interested key (ie: Diagnostic type)
        /// </summary>
        /// <param name="diag_type"></param>
        /// <param name="client"></param>
        public void UnRegister(Type diag_type, object client)
        {
            lock(m_clients)
            {
                if (m_clients.Keys.Contains(diag_type))
                {
                    List<object> l = m_clients[diag_type];
                    if (l != null)
                    {
                        l.Remove(client);
                    }
                }
            }
        }

        /// <summary>
        /// Clients unregisters whatever is key (ie: Diagnostic type)
        /// </summary>
        /// <param name="client"></param>
        public void UnRegisterClient(object client)
        {
            lock(m_clients)
            {
                foreach(var cli in m_clients)
                {
                    if (cli.Value.Any((c) => c == client))
                    {
                        // List.Remove takes out only the first occurrence, so a client registered
                        // twice stays in the list once.
                        cli.Value.Remove(client);
                    }
                }
            }
        }

        public bool ManageDiagnostic(Type diagServiceType)
        {
            bool manageable = false;
            lock (m_clients)
            {
                // True only when the type key exists with at least one client; an exact type match
                // is needed, unlike DiagnosticOccured.
                manageable = m_clients.ContainsKey(diagServiceType) && m_clients[diagServiceType].Any();
            }
            return manageable;
        }
    }
}
