/*
 * Runs the TempratureArray action. It is exported to MEF as an ActionCode under the type name of
 * ActionConfigServerItTempratureArrayVar. Each run passes the config to a new
 * ServerItServiceTempratureArray and calls InjectData, with no send strategy set here.
 */
using log4net;
using Rennetix.DCSClient;
using Rennetix.Services;
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItTempratureArray : ActionCode
    {
        private readonly ILog m_log = LogManager.GetLogger(typeof(ActionCodeServerItArray));

        public ActionCodeServerItTempratureArray()
            : base(true)
        {
        }

        /// <summary>
        /// Nom du service
        /// </summary>
        public override string ActionType
        {
            get { return ActionConfigServerItTempratureArrayVar.ActionTypeName; }
        }

        /// <summary>
        /// Méthode permettant d'Aller récupérer les information sur un réseau pour le stocker local
        /// </summary>
        protected override bool DoTheJob(ActionConfig config)
        {
            // A config not derived from ActionConfigServerItBase turns into null here and is
            // passed on as is.
            var config_ = config as ActionConfigServerItBase;
            var service = new ServerItServiceTempratureArray();
            service.SetConfig(config_).InjectData();

            return true;
        }
    }
}
