/*
 * Drives a level alarm from a numeric sample with hysteresis. HasChanged parses the sample, then
 * looks at the element's current IsAlarmActive. If the alarm is off it checks the raise condition,
 * and if on it checks the release condition, so only one comparison runs per call and a flip is
 * reported once.
 */
using log4net;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;
using System;
using System.Globalization;
using System.Reflection;

namespace Rennetix.ServerItExchange.Scheduler.Service
{
    public class ServerItThresholdAlarmsChangeDetectionStrategy : AbstractServerItChangeDetectionStrategy
    {
        public ServerItThresholdAlarmsChangeDetectionStrategy()
        { }
        public override bool HasChanged(IServerItConfElt serverItConfElt, CValue value)
        {
            bool changed = false;

            // The parse accepts only a leading sign and a decimal point in the invariant culture,
            // so 1,5, 1e3 or padded text are rejected.
            ServerItConfEltSoftThresholdAlarms item = (ServerItConfEltSoftThresholdAlarms)serverItConfElt;

            // 1) Conversion de la valeur en double
            double val;
            // A value that cannot be parsed is logged and reported as unchanged; the alarm keeps
            // its state.
            if (!Double.TryParse(value.Value.ToString(),
                                 NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                                 CultureInfo.InvariantCulture,
                                 out val))
            {
                Logger.ErrorFormat("Impossible to convert this value: {0} to a double, for ServerIT reference: {1}!", value.ToString(), serverItConfElt.ServerITReference);
                return changed;
            }

            // 2) if actif, changed is true if and become non actived
            if (item.IsAlarmActive)
            {
                // UPPER raises on values above the threshold; every other mode is handled as a
                // lower-limit alarm.
                if (item.ActivationMode == ThresholdComparatorMode.UPPER)
                {
                    // Example: threshold 100, hysteresis 5 gives release below 95 in UPPER mode,
                    // and above 105 in the other mode. The band is a percentage of the threshold's
                    // size, so a negative threshold keeps it on the same side.
                    if (val < (item.ThresholdValue - (Math.Abs(item.ThresholdValue) * item.Hysteresis / 100)))
                    {
                        item.IsAlarmActive = false;
                        changed = true;

                        Logger.DebugFormat("Alarm become INACTIVE: value: {0} is < ThresholdValue: {1}, with an Hysteresis: {2}, ThresholdType: {3}, for ServerIT reference: {4}!", value.ToString(), item.ThresholdValue.ToString(), item.Hysteresis.ToString(), item.ActivationMode.ToString(), serverItConfElt.ServerITReference);
                    }
                }
                else
                {
                    // Lower-limit release example: threshold -20 and hysteresis 10 give a bound of
                    // -20 + 2 = -18, so the alarm clears above -18.
                    if (val > (item.ThresholdValue + (Math.Abs(item.ThresholdValue) * item.Hysteresis / 100)))
                    {
                        item.IsAlarmActive = false;
                        changed = true;

                        Logger.DebugFormat("Alarm become INACTIVE: value: {0} is > ThresholdValue: {1}, with an Hysteresis: {2}, ThresholdType: {3}, for ServerIT reference: {4}!", value.ToString(), item.ThresholdValue.ToString(), item.Hysteresis.ToString(), item.ActivationMode.ToString(), serverItConfElt.ServerITReference);
                    }
                }
            }
            // 3) if non actif, changed is true if and become actived
            else
            {
                // Raising uses the bare threshold with a strict comparison. With threshold 100 in
                // UPPER mode, 100 does not raise but 100.5 does; with hysteresis 5, a later value
                // between 95 and 100 keeps the alarm on.
                if (item.ActivationMode == ThresholdComparatorMode.UPPER)
                {
                    if (val > item.ThresholdValue)
                    {
                        item.IsAlarmActive = true;
                        changed = true;

                        Logger.DebugFormat("Alarm become ACTIVE: value: {0} is > ThresholdValue: {1}, ThresholdType: {2}, for ServerIT reference: {3}!", value.ToString(), item.ThresholdValue.ToString(), item.ActivationMode.ToString(), serverItConfElt.ServerITReference);
                    }
                }
                else
                {
                    if (val < item.ThresholdValue)
                    {
                        item.IsAlarmActive = true;
                        changed = true;

                        Logger.DebugFormat("Alarm become ACTIVE: value: {0} is < ThresholdValue: {1}, ThresholdType: {2}, for ServerIT reference: {3}!", value.ToString(), item.ThresholdValue.ToString(), item.ActivationMode.ToString(), serverItConfElt.ServerITReference);
                    }
                }
            }

            // Config is read only when a flip happened.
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
