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
    public class ActionConfigServerItStatesVar : ActionConfigServiceServerItBase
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
            // The full type name is the key that links this config to ActionCodeServerItStates;
            // renaming breaks that match.
            get { return typeof(ActionConfigServerItStatesVar).FullName; }
            set { }
        }

        //===============================================================================================================
        //                          ActionType
        //===============================================================================================================

        /// <summary>
        /// Action Type
        /// </summary>
        /// <remarks>
        /// Adapter pour la classe ActionConfigServerItStatesVar.
        /// </remarks>
        [XmlIgnore]
        public override string ActionType
        {
            get { return ActionTypeName; }
            set { }
        }

        /// <summary>
        /// HasBeenSentSuccessfuly is not set here, unlike the alarm configs, because the states
        /// action uses no retry strategy.
        /// </summary>
        public ActionConfigServerItStatesVar()
        {

        }//ActionConfigServerITVar


        //===============================================================================================================
        //                          CreateServerItConfElt
        //===============================================================================================================

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltBasic();
        }//GetServerIT

        public static bool CanHandleService(string serviceName)
        {
            // A match is by prefix only, such as "IInputState" followed by a state suffix that
            // ServerItServiceStates extracts.
            return serviceName.StartsWith("IInputState");
        }

    }//Class
}
