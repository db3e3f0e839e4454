/*
 * Tracks an SNMP-driven alarm from a CEvents sample in one of two modes. In OneOIDForAlarmOnOff, a
 * single event's occurrence counter is compared with the count stored on the element, and each odd
 * number of new occurrences flips the alarm. In TwoOID, one event means on and another means off,
 * and whichever was updated last sets the alarm. The element carries IsAlarmActive,
 * NumberOfOccurency and LastSampleTimeStamp between calls, so it must be the same object each
 * time. HasChanged returns true only on a flip.
 */
using log4net;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;
using System;
using System.Linq;
using System.Reflection;

namespace Rennetix.ServerItExchange.Scheduler.Service
{
    public class ServerItGenericSNMPAlarmChangeDetectionStrategy : AbstractServerItChangeDetectionStrategy
    {
        public ServerItGenericSNMPAlarmChangeDetectionStrategy()
        { }
        public override bool HasChanged(IServerItConfElt serverItConfElt, CValue value)
        {
            bool changed = false;

            ServerItConfEltGenericSNMPAlarm item = (ServerItConfEltGenericSNMPAlarm)serverItConfElt;

            var cEvents = value as CEvents;
            // A sample of another type is logged and reported as unchanged, and the element is
            // left as it is.
            if (cEvents == null)
            {
                Logger.ErrorFormat("Impossible to convert this value: {0} to a CEvents, for ServerIT reference: {1}!", value.ToString(), serverItConfElt.ServerITReference);
            }
            else
            {
                if (item.AlarmMode == SNMPAlarmMode.OneOIDForAlarmOnOff)
                {
                    changed = OneOIDForAlarmOnOffModeHasChanged(cEvents, item);
                }
                else if (item.AlarmMode == SNMPAlarmMode.TwoOID)
                {
                    changed = TwoOIDAlarmModeHasChanged(cEvents, item);
                }
                else
                {
                    Logger.ErrorFormat("Generic SNMP Alarm Mode unknow. value: {0} to a CEvents, for ServerIT reference: {1}!", value.ToString(), serverItConfElt.ServerITReference);
                }                
            }

            if (changed)
                Logger.InfoFormat("Generic SNMP Alarm CHANGED to {0} for {1}. ActionType: {2}, AlarmMode:{3}",
                    item.IsAlarmActive, serverItConfElt.ServerITReference,
                    Config.ActionType, item.AlarmMode);

            return changed;
        }

        protected override ILog GetLogger()
        {
            return LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// On the first call the counter is only recorded, so the count already in the sample never
        /// flips the alarm. Later calls look only at an event stamped after LastSampleTimeStamp, so
        /// a repeated sample is ignored.
        /// </summary>
        private bool OneOIDForAlarmOnOffModeHasChanged(CEvents events, ServerItConfEltGenericSNMPAlarm alarmConfig)
        {
            bool changed = false;
            bool isTheFirstTime = false;
            if (alarmConfig.LastSampleTimeStamp == null)
            {
                alarmConfig.LastSampleTimeStamp = DateTime.MinValue;
                alarmConfig.NumberOfOccurency = 0;
                isTheFirstTime = true;
            }

            if (events != null && events.Events != null)
            {
                // find the event corresponding to the EnableOIDForAlarmOnOff
                var eventRecord = events.Events.FirstOrDefault(e => string.Compare(e.Id, alarmConfig.EnableOID) == 0);

                if (eventRecord != null && eventRecord.LastUpdateDate > alarmConfig.LastSampleTimeStamp)
                {
                    // Odd growth means the alarm ended on the other side: stored 4 and sample 7
                    // flips it, while stored 4 and sample 6 (on then off) does not. A counter that
                    // drops by an odd amount, say 5 to 2, gives -3 % 2 = -1 in C#, which also does
                    // not flip.
                    if (!isTheFirstTime && ((eventRecord.NumberOfOccurency - alarmConfig.NumberOfOccurency) % 2 == 1))
                    {
                        alarmConfig.IsAlarmActive = !alarmConfig.IsAlarmActive;
                        changed = true;

                        Logger.DebugFormat("Generic SNMP OneOIDForAlarmOnOff become:{0}, ServerIT reference:{1}, OID:{2}", alarmConfig.IsAlarmActive, alarmConfig.ServerITReference, alarmConfig.EnableOID);
                    }

                    // The count and timestamp are stored whether or not the alarm flipped, so the
                    // next sample is measured from this one.
                    alarmConfig.NumberOfOccurency = eventRecord.NumberOfOccurency;
                    alarmConfig.LastSampleTimeStamp = eventRecord.LastUpdateDate;
                }
            }

            return changed;
        }

        /// <summary>
        /// Unlike the one-OID mode, this does not check LastSampleTimeStamp; it only compares the
        /// latest event with IsAlarmActive, so repeating the same sample cannot flip the alarm
        /// twice. The timestamp and counter are updated only on a flip.
        /// </summary>
        private bool TwoOIDAlarmModeHasChanged(CEvents events, ServerItConfEltGenericSNMPAlarm alarmConfig)
        {
            bool changed = false;
            CBaseEvent mostRecentEvenetRecord = null;

            if (events != null && events.Events != null)
            {
                // find the events corresponding to the EnableOIDForAlarmOnOff. and the DisableOIDForAlarmOnOff
                var eventEnableRecord = events.Events.FirstOrDefault(e => string.Compare(e.Id, alarmConfig.EnableOID) == 0);
                var eventDisableRecord = events.Events.FirstOrDefault(e => string.Compare(e.Id, alarmConfig.DisableOID) == 0);

                mostRecentEvenetRecord = DetermineTheMostRecentEvent(eventEnableRecord, eventDisableRecord);

                if (mostRecentEvenetRecord != null)
                {
                    if (String.Compare(alarmConfig.EnableOID, mostRecentEvenetRecord.Id) == 0)
                    {
                        if(alarmConfig.IsAlarmActive == false)
                        {
                            alarmConfig.IsAlarmActive = true;
                            alarmConfig.LastSampleTimeStamp = mostRecentEvenetRecord.LastUpdateDate;
                            alarmConfig.NumberOfOccurency++;
                            changed = true;

                            Logger.DebugFormat("Generic SNMP TwoOIDAlarm Alarm become Active. IsAlarmActive:{0}, ServerIT reference:{1}, OIDEnable:{2}", alarmConfig.IsAlarmActive, alarmConfig.ServerITReference, alarmConfig.EnableOID);
                        }
                    }
                    else
                    {
                        // put disable can be happened if alarm is already disable. in this case we will not inform ServetIT
                        if (alarmConfig.IsAlarmActive == true)
                        {
                            alarmConfig.IsAlarmActive = false;
                            alarmConfig.LastSampleTimeStamp = mostRecentEvenetRecord.LastUpdateDate;
                            alarmConfig.NumberOfOccurency++;
                            changed = true;

                            Logger.DebugFormat("Generic SNMP TwoOIDAlarm Alarm become Inactive. IsAlarmActive:{0}, ServerIT reference:{1}, OIDDisable:{2}", alarmConfig.IsAlarmActive, alarmConfig.ServerITReference, alarmConfig.DisableOID);
                        }
                    }
                }
                else
                {
                    Logger.DebugFormat("Generic SNMP TwoOIDAlarm Alarm not detected for the moment. IsAlarmActive:{0}, ServerIT reference:{1}, OIDEnable:{2}, OIDDisable{3}", alarmConfig.IsAlarmActive, alarmConfig.ServerITReference, alarmConfig.EnableOID, alarmConfig.DisableOID);
                }
                
            }
            
            return changed;
        }

        /// <summary>
        /// Returns the later of two possibly null events, or null when both are null. On equal
        /// LastUpdateDate the second argument wins, which here is the disable event.
        /// </summary>
        private CBaseEvent DetermineTheMostRecentEvent(CBaseEvent event1, CBaseEvent event2)
        {
            CBaseEvent recentEvent = null;

            if (event1 != null || event2 != null)
            {
                if (event1 != null && event2 != null)
                {
                    if (event1.LastUpdateDate > event2.LastUpdateDate)
                    {
                        recentEvent = event1;
                    }
                    else
                    {
                        recentEvent = event2;
                    }
                }
                else if (event1 != null)
                {
                    recentEvent = event1;
                }
                else
                {
                    recentEvent = event2;
                }
            }

            return recentEvent;
        }
    }
}
