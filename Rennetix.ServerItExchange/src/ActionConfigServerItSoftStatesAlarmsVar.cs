using Rennetix.ScheduleWCFSidesItf;
using System.ComponentModel.Composition;
using System.Xml.Serialization;

namespace Rennetix.ServerItExchange
{
    //===============================================================================================================
    //                          ActionConfigServerItVar
    //===============================================================================================================

    /// <summary>
    /// Informations de configuration pour la sauvegarde périodique d'un composant.
    /// </summary>
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItSoftStatesAlarmsVar : ActionConfigServiceServerItBase
    {
        //===============================================================================================================
        //                          ActionTypeName
        //===============================================================================================================
        /// <summary>
        /// Effective code name i.e.: the fullname of the type.
        /// </summary>
        /// <remarks>
        /// This class used to be named ActionConfigServerIt and ActionCodeServerIt other classes
        /// have been added (for the ecostruxiture() for example), so that identification in the <c>ActionDefinitionData</c>
        /// is done using <c>typeof(ActionConfigServerIt).FullName</c> now.
        /// </remarks>
        public static string ActionTypeName
        {
            // The full type name is the key that links this config to
            // ActionCodeServerItSoftStatesAlarms.
            get { return typeof(ActionConfigServerItSoftStatesAlarmsVar).FullName; }
            set { }
        }

        //===============================================================================================================
        //                          ActionType
        //===============================================================================================================

        /// <summary>
        /// Action Type
        /// </summary>
        /// <remarks>
        /// Adapter pour la classe ActionConfigServerItSoftStatesAlarmsVar.
        /// </remarks>
        [XmlIgnore]
        public override string ActionType
        {
            get { return ActionTypeName; }
            set { }
        }

        public ActionConfigServerItSoftStatesAlarmsVar()
        {
            // Starting at true means the first run is treated as following a successful send, for
            // the retry strategy.
            HasBeenSentSuccessfuly = true;
        }//ActionConfigServerITVar


        //===============================================================================================================
        //                          CreateServerItConfElt
        //===============================================================================================================

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltSoftStateAlarms();
        }//GetServerIT
    }
}
