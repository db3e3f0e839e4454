using log4net;
using Rennetix.DCSClient;
using Rennetix.Services;
using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Exported for MEF; paired with ActionConfigServerItValueListVar through ActionTypeName.
    /// </summary>
    [Export(typeof(ActionCode))]
    public class ActionCodeServerItValueListVar : ActionCode
    {
        public ActionCodeServerItValueListVar()
            : base(true)
        {
        }

        /// <summary>
        /// Nom du service
        /// </summary>
        public override string ActionType
        {
            get { return ActionConfigServerItValueListVar.ActionTypeName; }
        }

        /// <summary>
        /// Méthode permettant d'Aller récupérer les information sur un réseau pour le stocker local
        /// </summary>
        protected override bool DoTheJob(ActionConfig config)
        {
            var config_ = config as ActionConfigServerItBase;
            // The service is created per run and used only for this call; no state is kept between
            // scheduled executions here.
            new ServerItServiceValueListVar().SetConfig(config_).InjectData();

            // Always returns true whatever InjectData did.
            return true;
        }
    }
}
