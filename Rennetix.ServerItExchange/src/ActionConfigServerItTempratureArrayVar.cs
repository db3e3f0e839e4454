/*
 * Configures the scheduled action for temperature arrays. The MEF-exported config has a fixed type
 * name and gives each entry a basic element. It claims external temperature services by name
 * prefix and the internal temperature service only by its exact name.
 */
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services.Input;
using System;
using System.ComponentModel.Composition;

namespace Rennetix.ServerItExchange
{
    [Export(typeof(ActionConfig))]
    public class ActionConfigServerItTempratureArrayVar : ActionConfigServiceServerItBase
    {
        /// <summary>
        /// External temperature is prefix-matched in CanHandleService; internal temperature needs
        /// an exact match.
        /// </summary>
        public const string ExternalTemperatureService = "IInstExternalTemperature";
        public const string InternalTemperatureService = "IInstInternalTemperature";

        public ActionConfigServerItTempratureArrayVar()
        {
        }

        public override IServerItConfElt CreateServerItConfElt()
        {
            return new ServerItConfEltBasic();
        }

        public static string ActionTypeName
        {
            get { return typeof(ActionConfigServerItTempratureArrayVar).FullName; }
            // Assignments are dropped, so the type name cannot change after deserialization.
            set { }
        }

        public override string ActionType
        {
            get { return ActionTypeName; }
            set { }
        }

        /// <summary>
        /// "IInstExternalTemperature2" is accepted, but "IInstInternalTemperature2" is not. Throws
        /// on null.
        /// </summary>
        public static bool CanHandleService(string serviceName)
        {
            // For "IInstExternalTemperatureRoom" the prefix test passes. For
            // "IInstInternalTemperature" the prefix test fails, and the exact equality then
            // decides.
            return serviceName.StartsWith(ExternalTemperatureService) || serviceName == InternalTemperatureService;
        }
    }
}
