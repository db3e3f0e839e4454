/*
 * Tracks a communication alarm as an on/off flag read from the sample. HasChanged converts the
 * value to a boolean and stores it on the element. It returns true only when that boolean differs
 * from the stored flag, and then reads Config.ActionType, so SetConfig must have been called.
 */
using log4net;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;
using System;
using System.Reflection;
using Rennetix.Services.Alarm;

namespace Rennetix.ServerItExchange.Scheduler.Service
{
    public class ServerItCommunicationAlarmsChangeDetectionStrategy : AbstractServerItChangeDetectionStrategy
    {
        public ServerItCommunicationAlarmsChangeDetectionStrategy()
        { }
        public override bool HasChanged(IServerItConfElt serverItConfElt, CValue value)
        {
            bool changed = false;

            ServerItConfEltCommunicationAlarms item = (ServerItConfEltCommunicationAlarms)serverItConfElt;

            var basicAlarms = value as IBasicAlarms;
            var variableName = item.Param as string;

            // A null Value gives false, a number counts as true when nonzero, and text must be
            // True or False in any case, otherwise FormatException is thrown.
            var switchOn = Convert.ToBoolean(value.Value);

            if (item.IsAlarmActive != switchOn)
            {
                item.IsAlarmActive = switchOn;
                changed = true;

                Logger.DebugFormat(" Device alarm state changed: {0}", variableName);
            }

            if (changed)
                Logger.InfoFormat("Alarm CHANGED to {0} for {1}. ActionType: {2}",
                    item.IsAlarmActive, serverItConfElt.ServerITReference,
                    Config.ActionType);

            return changed;
        }

        protected override ILog GetLogger()
        {
            return LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        }
    }
}
