/*
 * Turns one named state in an IStates sample into an alarm. HasChanged checks whether the state
 * named by the element's Param is currently at 1. When that differs from the stored IsStateActive,
 * or the element's last data was not of good quality, it recomputes the alarm from
 * RaiseAlarmOnStateActivation. Exist tells whether the sample lists the state at all.
 */
using log4net;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;
using System;
using System.Linq;
using System.Reflection;

namespace Rennetix.ServerItExchange.Scheduler.Service
{
    public class ServerItStatesAlarmsChangeDetectionStrategy : AbstractServerItChangeDetectionStrategy
    {
        public ServerItStatesAlarmsChangeDetectionStrategy()
        { }
        public override bool HasChanged(IServerItConfElt serverItConfElt, CValue value)
        {
            bool changed = false;

            ServerItConfEltSoftStateAlarms item = (ServerItConfEltSoftStateAlarms)serverItConfElt;
            var scfg = Config as ActionConfigServerItSoftStatesAlarmsVar;

            {
                var states = value as IStates;
                var stateIdentifierType = item.Param as string;
                bool notify = false;

                // detect if state identifier is at true
                bool containsStateIdentifierAtTrue = ContainsStateIdentifierAtTrue(stateIdentifierType, states);

                // handle the acquisition status
                // if any delta detected or we deasl with ask message 
                // stateIdentifierType is string Aux1, Alr, FM...
                if (item.IsStateActive != containsStateIdentifierAtTrue
                    || !item.LastDataHadGoodQuality)
                // as Alarm is sent without quality, we need to know if a CHANGE is receive
                // for a stateIdentifierType.
                {
                    // The alarm is active when the state matches the configured polarity. With
                    // RaiseAlarmOnStateActivation true it follows the state; with it false it is
                    // active while the state is off. The & on two bools gives the same result as
                    // &&.
                    if ((item.RaiseAlarmOnStateActivation & containsStateIdentifierAtTrue)
                        || (!item.RaiseAlarmOnStateActivation && !containsStateIdentifierAtTrue))
                    {
                        if (!item.IsAlarmActive)
                        {
                            item.IsAlarmActive = true;
                            changed = true;
                        }
                    }
                    else
                    {
                        if (item.IsAlarmActive)
                        {
                            item.IsAlarmActive = false;
                            changed = true;
                        }
                    }

                    // IsStateActive is updated even when the alarm did not flip.
                    // LastDataHadGoodQuality is not changed here, so while it stays false this
                    // block runs on every call.
                    item.IsStateActive = containsStateIdentifierAtTrue;

                    Logger.DebugFormat("State alarm state changed: {0}", stateIdentifierType);
                }

                if (changed)
                    Logger.InfoFormat("State Alarm CHANGED to {0} for {1}. ActionType: {2}",
                        item.IsAlarmActive, serverItConfElt.ServerITReference,
                        Config.ActionType);
            }

            return changed;
        }

        /// <summary>
        /// Returns false for a sample that is not IStates; HasChanged has no such check and needs
        /// an IStates value.
        /// </summary>
        public override bool Exist(IServerItConfElt serverItConfElt, CValue value)
        {
            bool exist = false;

            IStates states = value as IStates;
            if (states != null)
            {
                exist = states.States.Any(item => item.StateID == serverItConfElt.Param.ToString());
            }

            return exist;
        }

        /// <summary>
        /// Only CurrentState exactly 1 counts as true; a state absent from the list reads the same
        /// as one that is off.
        /// </summary>
        private bool ContainsStateIdentifierAtTrue(string stateIdentifierType, IStates states)
        {
            bool containsStateIdentifierAtTrue = false;
            if (states.States.Where(s => s.CurrentState == 1).Select(a => a.StateID).Contains(stateIdentifierType))
            {
                containsStateIdentifierAtTrue = true;
            }
            return containsStateIdentifierAtTrue;
        }

        protected override ILog GetLogger()
        {
            return LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        }
    }

}
