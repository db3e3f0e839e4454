/*
 * Runs the output states action. It is exported to MEF as an ActionCode and reports the same type
 * name as ActionConfigServerItOutputStatesVar. Each run feeds the config to a new
 * ServerItServiceOutputStates through SetConfig and then InjectData.
 */
using log4net;
using Rennetix.DCSClient;
using Rennetix.Services;
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItOutputStates : ActionCode
    {
        private readonly ILog m_log = LogManager.GetLogger(typeof(ActionCodeServerItStates));

        public ActionCodeServerItOutputStates()
            : base(true)
        {
        }

        /// <summary>
        /// Nom du service
        /// </summary>
        public override string ActionType
        {
            get { return ActionConfigServerItOutputStatesVar.ActionTypeName; }
        }

        /// <summary>
        /// Méthode permettant d'Aller récupérer les information sur un réseau pour le stocker local
        /// </summary>
        protected override bool DoTheJob(ActionConfig config)
        {
            // A config of another type becomes null here and is still passed on to SetConfig.
            var config_ = config as ActionConfigServerItBase;
            var service = new ServerItServiceOutputStates();
            service.SetConfig(config_).InjectData();

            return true;
        }
    }
}
