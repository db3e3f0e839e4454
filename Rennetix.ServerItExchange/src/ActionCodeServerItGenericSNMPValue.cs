/*
 * Runs the generic SNMP value action. It is exported to MEF as an ActionCode under the type name
 * of ActionConfigServerItGenericSNMPValue. Each run passes the config to a fresh
 * ServerItServiceGenericSNMPValue, with no send strategy set, and then calls InjectData.
 */
using log4net;
using Rennetix.DCSClient;
using Rennetix.Services;
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItGenericSNMPValue : ActionCode
    {
        private readonly ILog m_log = LogManager.GetLogger(typeof(ActionCodeServerItGenericSNMPValue));

        public ActionCodeServerItGenericSNMPValue()
            : base(true)
        {
        }

        /// <summary>
        /// Nom du service
        /// </summary>
        public override string ActionType
        {
            get { return ActionConfigServerItGenericSNMPValue.ActionTypeName; }
        }

        /// <summary>
        /// Méthode permettant d'Aller récupérer les information sur un réseau pour le stocker local
        /// </summary>
        protected override bool DoTheJob(ActionConfig config)
        {
            var config_ = config as ActionConfigServerItBase;
            var service = new ServerItServiceGenericSNMPValue();
            service.SetConfig(config_).InjectData();

            // The result is true whenever InjectData returns without throwing, so within this
            // method a failure surfaces only as an exception.
            return true;
        }
    }
}
