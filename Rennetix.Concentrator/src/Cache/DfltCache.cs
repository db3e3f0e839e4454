using Rennetix.Concentrator.SingDevices;
using Rennetix.Modules.Cache;
using Rennetix.Modules.Notifier;
using Rennetix.Services;
using log4net; 

namespace Rennetix.Concentrator.Cache
{
    public class DfltCache : ICache
    {
        private ILog m_log = LogManager.GetLogger(typeof(DfltCache));
        private event ServiceUpdatedEvt m_ServiceUpdatedEvt;
        public string ModuleName { get { return this.GetType().Name; } }

        /// <summary>
        /// Update a specific service cache
        /// </summary>
        /// <param name="device_name">Name of device</param>
        /// <param name="service_name">Name of service</param>
        /// <param name="cacheparam">Service cache param</param>
        /// <param name="new_value">New value for service/cacheparam</param>
        public void UpdateService(string device_name, string serviceName, object new_value, object cacheParam = null)
        {
            // The service is found by device, service and cache parameter; an unknown service is
            // ignored and nothing is logged.
            Rennetix.Modules.IService s = SingDevices.SingDevices.Instance.GetService(device_name, serviceName, cacheParam);
            if (s != null)
            {
                // Subscribers are raised only when UpdateServiceWith reports success.
                if (s.UpdateServiceWith(new_value, cacheParam))
                {
                    if (m_ServiceUpdatedEvt != null)
                    {
                        // Handlers run on the caller's thread; SyncNotifier only queues the work
                        // there.
                        m_ServiceUpdatedEvt(s);
                    }
                }
                else
                {
                    m_log.ErrorFormat("Cache for {0}.{1} cannot be updated", device_name, serviceName);
                }
            }
        }

        /// <summary>
        /// Read a specific service cache Value
        /// </summary>
        /// <param name="device_name">Name of device</param>
        /// <param name="service_name">Name of service</param>
        /// <param name="param">Service cache param</param>
        /// <returns>Cache value for service/cacheparam</returns>
        public CValue ReadService(string device_name, string serviceName, object param)
        {
            CValue cval = null;
            Rennetix.Modules.IService s = SingDevices.SingDevices.Instance.GetService(device_name, serviceName, param);
            // A null return means the service was not found; NotifierBase relies on this.
            cval = s != null ? s.GetServiceValue(param) : null;
            return cval;
        }

        /// <summary>
        /// Event definition of information update
        /// </summary>
        public event ServiceUpdatedEvt ServiceUpdatedEvt
        {
            add { m_ServiceUpdatedEvt += value; }
            remove { m_ServiceUpdatedEvt -= value; }
        }

        /// <summary>
        /// module life cycle might not be useful to be implemented by medium featured modules 
        /// and devices/services loading might have been done on configfile before service 
        /// manager launching.
        /// thus to save lines of code these function exists to fit optional life cycle step
        /// codes in list order 
        /// 
        ///  don't forget
        ///  1. fill the Order value (adding feature : sort of loading order to ease registration/instanciation order
        ///     ie: device before service, device before manager, ...)
        ///  2. fill the ModuleName value (for configuration display)
        ///  3. fill the ParameterList and the DependenceList to ease configuration management 
        /// </summary>
        #region module life cycle management

        public void BeforeStart() { }

        public void AfterStart() { }

        public void BeforeStop() { }

        public void AfterStop() { }

        public void OnDeviceRemoved(string deviceName) { }

        public void OnDeviceAdded(string deviceName) { }


        #endregion
    }
}
