/*
 * Configures the scheduled action for analog input meter arrays. The MEF-exported config reports a
 * fixed type name and builds a basic configuration element for each entry. CanHandleService
 * decides, by service name, which meter services it takes.
 */
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services.Input;
using System;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange  
{
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItAnalogicArrayVar : ActionConfigServiceServerItBase
    {

        public ActionConfigServerItAnalogicArrayVar()		        
        {
        }
        
        public static string ActionTypeName
        {
            get { return typeof(ActionConfigServerItAnalogicArrayVar).FullName; }
            // Assignments are dropped, so a deserialized value cannot replace the type name.
            set { }
        }

        public override string ActionType
        {
            get { return ActionTypeName; }
            set { }
        }

        public override IServerItConfElt CreateServerItConfElt()
        {
            // Each entry is a plain element with no alarm state.
            return new ServerItConfEltBasic();
        }

        /// <summary>
        /// Prefix match, so numbered or suffixed analog meter services are accepted too.
        /// </summary>
        public static bool CanHandleService(string serviceName)
        {
            // Throws NullReferenceException when serviceName is null.
            return serviceName.StartsWith(typeof(IAnalogicInputMeters).Name);
        }
    }
}
