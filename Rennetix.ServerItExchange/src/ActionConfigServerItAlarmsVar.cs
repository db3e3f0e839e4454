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
    public class ActionConfigServerItAlarmsVar : ActionConfigServiceServerItBase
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
            // The full type name is the key that links this config to its ActionCode through
            // ActionType; renaming the class or namespace breaks that link.
            get { return typeof(ActionConfigServerItAlarmsVar).FullName; }
            // The setter is empty, presumably so the property can be serialized; assigned values
            // are discarded.
            set { }
        }

        //===============================================================================================================
        //                          ActionType
        //===============================================================================================================

        /// <summary>
        /// Action Type
        /// </summary>
        /// <remarks>
        /// Adapter pour la classe ActionConfigServerItAlarmsVar.
        /// </remarks>
        [XmlIgnore]
        public override string ActionType
        {
            get { return ActionTypeName; }
            set { }
        }

        public ActionConfigServerItAlarmsVar()
        {
            // Starting at true means the first run is treated as following a successful send.
            HasBeenSentSuccessfuly = true;
        }//ActionConfigServerITVar


        //===============================================================================================================
        //                          CreateServerItConfElt
        //===============================================================================================================

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltAlarms();
        }//GetServerIT

        public static bool CanHandleService(string serviceName)
        {
            // Throws on a null service name.
            return serviceName.StartsWith("IProductAlarm");
        }

    }//Class
}
