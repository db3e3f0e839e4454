/*
 * Config for the diagnostic polling action, exported as an ActionConfig. Its only job is to give
 * the fixed type name that ties this config to ActionCodeDiagnosticPollingServerIt. The service
 * type itself comes from the inherited ActionConfigDiagnosticServerIt.
 */
using System.ComponentModel.Composition;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;

namespace Rennetix.ServerItExchange
{
    //===============================================================================================================
    //                          ActionConfigDiagnosticPollingServerIt
    //===============================================================================================================
    [Export(typeof(ActionConfig))]
    public class ActionConfigDiagnosticPollingServerIt : ActionConfigDiagnosticServerIt
    {
        //===============================================================================================================
        //                          ActionTypeName
        //===============================================================================================================
        public static string ActionTypeName
        {
            // The full type name is the key that matches this config to the ActionCode whose
            // ActionType returns the same string.
            get { return typeof(ActionConfigDiagnosticPollingServerIt).FullName; }
        }

        //===============================================================================================================
        //                          ActionType
        //===============================================================================================================

        [System.Xml.Serialization.XmlIgnore]
        public override string ActionType
        {
            // ActionType always reports the class's own name and is kept out of XML by XmlIgnore.
            get { return ActionTypeName; }
            // Writes are dropped, so a deserialized or assigned value can never change which
            // action code is picked.
            set { }
        }
    }
}
