using Rennetix.Modules;
using Rennetix.Modules.Notifier;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.Concentrator.Notifier
{
    /// <summary>
    /// Shared base of the notifiers: it raises ServiceUpdated for a given list of clients and
    /// greets each new client with the cached value.
    /// </summary>
    public abstract class NotifierBase : ClientTask, INotifier
    {
        protected event ServiceUpdated m_serviceUpdated;

        /// <summary>
        /// ServiceUpdated event declaration.
        /// </summary>
        public event ServiceUpdated ServiceUpdated
        {
            add { m_serviceUpdated += value; }  remove { m_serviceUpdated -= value; }
        }

        protected void NotifyServiceUpdated(string deviceName, string serviceName, CValue newValue, List<object> clients)
        {
            // Raised with no null check, so at least one handler must be subscribed before any
            // notification is sent.
            m_serviceUpdated(deviceName, serviceName, newValue, clients);
        }

        /// <summary>
        /// Event called when a new ClientTask is added
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="serviceName"></param>
        /// <param name="client"></param>
        protected override void AfterClientAdd(string deviceName, string serviceName, object client)
        {
            // retrieve last service value and notify this client with last cache params (if service exists) not to await next event
            CValue readingResult = Rennetix.Manager.SingManager.Instance.CacheMgr.ReadService(deviceName, serviceName, null);
            // A null result means the cache has no such service, and then the new client gets
            // nothing until the next notification.
            if (readingResult != null)
            {
                // notify client that the service value is updated from cache
                List<object> clients = new List<object>();
                clients.Add(client);
                NotifyServiceUpdated(deviceName, serviceName, readingResult, clients);
            }
            else
            {
                // nothing to do. no service existing
            }
        }
    }
}
