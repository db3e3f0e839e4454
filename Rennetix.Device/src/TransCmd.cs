/*
 * Base for read and write commands that carry one service; ServiceConfig reads Cfg from that
 * service on each access, so it fails for a null service.
 */
using Rennetix.Modules;
using Rennetix.Services;

namespace Rennetix.Device
{
    public class TransCmd
    {
        /// <summary>
        /// instance d'un service
        /// </summary>
        private IService m_Service = null;

        protected TransCmd(IService service)
        {
            m_Service = service;
        }

        public IServiceCfg ServiceConfig
        {
            get { return m_Service.Cfg; }
        }

        public IService Service
        {
            get
            {
                return m_Service;
            }
        }
    }
}
