/*
 * Alarm-specific change detector that compares the alarm state stored on a configuration element
 * with the alarms in a freshly read value. HasChanged decides whether the active flag flipped and
 * writes the new flag back onto the element. Exist tells whether the value mentions the configured
 * alarm at all, and ChangeTimeStamp picks the time to put on the outgoing record. The send
 * strategies call Exist, then HasChanged, then reach ChangeTimeStamp while building the
 * good-quality record.
 */
using log4net;
using Rennetix.ServerItExchange.Scheduler.Service;
using Rennetix.Services;
using Rennetix.Services.Alarm;
using System;
using System.Linq;

namespace Rennetix.ServerItExchange.Scheduler.Service
{
    /// <summary>
    /// Detecte if an alarm has change (activated or disabled).
    /// </summary>
    public class ServerItAlarmsChangeDetectionStrategy : AbstractServerItChangeDetectionStrategy
    {
        /// <summary>
        /// This mutates the element: when the detected state differs from the stored one, or the
        /// last record had bad quality, IsAlarmActive is overwritten and true is returned. Example:
        /// the stored state is false and an active alarm matches, so the call returns true and
        /// stores true. An identical second call then returns false, unless LastDataHadGoodQuality
        /// is still false; the caller resets that flag afterwards.
        /// </summary>
        public override bool HasChanged(IServerItConfElt serverItConfElt, CValue value)
        {
            var changed = false;
            var alarmConfElt = (ServerItConfEltAlarms) serverItConfElt;
            var Config = this.Config as ActionConfigServerItAlarmsVar;
            var basicAlarms = value as IBasicAlarms;
            var alarmIdentifierType = alarmConfElt.Param as string;
            var detectedAlarmState = ContainAlarmIdentifierAtTrue(alarmConfElt.ServiceTypeName, alarmIdentifierType, basicAlarms);
            if (alarmConfElt.IsAlarmActive != detectedAlarmState
                || !serverItConfElt.LastDataHadGoodQuality)
            {
                alarmConfElt.IsAlarmActive = detectedAlarmState;
                changed = true;
                Logger.DebugFormat(" Device alarm state changed: {0}:{1}",
                                        alarmConfElt.ServiceTypeName,
                                        alarmIdentifierType);
            }
            if (changed)
                Logger.InfoFormat("Alarm CHANGED to {0} for {1}. ActionType: {2}",
                                    alarmConfElt.IsAlarmActive,
                                    serverItConfElt.ServerITReference,
                                    this.Config.ActionType);

            return changed;
        }

        /// <summary>
        /// This presence test ignores Status: an alarm matches by exact service name or exact
        /// identifier, so an inactive alarm still counts as present.
        /// </summary>
        public override bool Exist(IServerItConfElt serverItConfElt, CValue value)
        {
            var exist = false;
            var alarms = value as IBasicAlarms;
            if (alarms != null && alarms.Alarms != null)
            {
                // Le facteur de présence
                exist = alarms.Alarms.Any(item => item.ServiceName == serverItConfElt.ServiceTypeName
                                             || item.AlarmID == serverItConfElt.Param?.ToString());
            }
            return exist;
        }

        /// <summary>
        /// Takes the first alarm whose identifier equals Param exactly. A missing alarm, or one
        /// whose LastUpdateDate is unset, falls back to the base class timestamp.
        /// </summary>
        public override DateTime ChangeTimeStamp(IServerItConfElt serverItConfElt, CValue value)
        {
            var alarmConfElt = (ServerItConfEltAlarms) serverItConfElt;
            var alarmIdentifierType = alarmConfElt.Param as string;
            var alarms = value as IBasicAlarms;
            var foundAlarm = alarms?.Alarms?.FirstOrDefault(alarm => alarm.AlarmID == alarmIdentifierType);
            var timeStamp = foundAlarm != null && foundAlarm.LastUpdateDate != DateTime.MinValue
                          ? foundAlarm.LastUpdateDate
                            // Il n'y a rien a faire, on rend la derniere heure connu du changement d'etat de cette alarme.
                          : base.ChangeTimeStamp(serverItConfElt, value);
            return timeStamp;
        }

        /// <summary>
        /// Only alarms with Status true count here. The identifier test is a substring match, so
        /// identifier OVR would match an alarm identified OVR_TEMP, whereas Exist requires
        /// equality.
        /// </summary>
        private bool ContainAlarmIdentifierAtTrue(string serviceName, string alarmIdentifierType, IBasicAlarms basicAlarms)
        {
            var isContained = false;
            var activeAlarms = basicAlarms.Alarms;
            if (activeAlarms != null
                && activeAlarms.Where(alarm => alarm.Status)
                .Any(alarm => alarm.ServiceName == serviceName
                          || (alarmIdentifierType != null && alarm.AlarmID.Contains(alarmIdentifierType))))
            {
                Logger.DebugFormat(" Device alarm detected: {0}", alarmIdentifierType);
                isContained = true;
            }
            else
            {
                Logger.DebugFormat(" Device alarm NOT detected: {0}", alarmIdentifierType);
            }
            return isContained;
        }

        protected override ILog GetLogger()
        {
            return LogManager.GetLogger(typeof (ServerItAlarmsChangeDetectionStrategy));
        }
    }
}
