/*
 * Raises alarms on how far a measured value has drifted since the start of an observation period.
 * HasChanged stores the first usable reading on the element as InitialValue. On each call it reads
 * the current value through ExtractValue, subtracts the initial value and lets
 * DeltaToThresholdComparer judge the difference against ThresholdValue in the direction set by
 * ThresholdExceedType. ActivationMode picks whether the alarm follows the exceed directly or is
 * raised only for a period that never exceeded. All period state lives on the element, so the same
 * element must be passed each time, and clearing InitialValue starts a new period.
 */
using log4net;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Rennetix.ServerItExchange.Scheduler.Service
{

    /// <summary>
    /// Orders a delta against the threshold so that a result above zero means exceeded in the
    /// configured direction. With threshold 10, PositiveExceed gives 1 for delta 12. NegativeExceed
    /// gives 1 for delta -12 and -1 for -8 or +12. Both compares the magnitude, so 12 and -12 both
    /// give 1. An exceed type not listed leaves the result at 0, which callers read as not
    /// exceeded.
    /// </summary>
    public class DeltaToThresholdComparer : IComparer<double>
    {
        private ThresholdExceedType m_exceedType;

        public DeltaToThresholdComparer(ThresholdExceedType exceedType)
        {
            m_exceedType = exceedType;
        }
        /// <summary>
        /// Return 1 if the first delta is greater than the threshold value
        /// 0 if the they are equals
        /// -1 if the threshold value is greater than the delta
        /// taking into account the exceed type
        /// </summary>
        /// <param name="delta"></param>
        /// <param name="threshold"></param>
        /// <returns></returns>
        public int Compare(double delta, double threshold)
        {
            int result = 0;

            switch (m_exceedType)
            {
                case ThresholdExceedType.PositiveExceed:
                    result = delta.CompareTo(threshold);
                    break;
                case ThresholdExceedType.NegativeExceed:
                    // The threshold is mirrored rather than the delta negated, and the sign is
                    // inverted so a larger drop yields 1; a delta of exactly minus the threshold
                    // gives 0.
                    if (delta < threshold * -1)
                        result = 1;
                    else if (delta > threshold * -1)
                        result = -1;
                    else
                        result = 0;
                    break;
                case ThresholdExceedType.Both:
                    result = Math.Abs(delta).CompareTo(threshold);
                    break;
            }
            return result;

        }
    }

    public class ServerItDifferentialAlarmsChangeDetectionStrategy : AbstractServerItChangeDetectionStrategy
    {
        public ServerItDifferentialAlarmsChangeDetectionStrategy()
        { }
        /// <summary>
        /// Returns true only when IsAlarmActive flips on this call. A sample that cannot be read as
        /// a number, or a period with no initial value yet, leaves the alarm as it is and returns
        /// false. Config is read only when something changed.
        /// </summary>
        public override bool HasChanged(IServerItConfElt serverItConfElt, CValue value)
        {
            bool changed = false;

            ServerItConfEltSoftDifferentialAlarms item = (ServerItConfEltSoftDifferentialAlarms)serverItConfElt;

            // reset the alarms after the period end
            if (IsPeriodStart(item))
            {
                // When the reading fails, InitialValue stays null and the next call tries again to
                // open the period. On the opening call the same sample is read again below, so the
                // delta starts at 0.
                item.InitialValue = ExtractValue(value, serverItConfElt);
                Logger.InfoFormat("Start of observation period for ServerIT reference: {0}, Initial Value : {1}, Threshold : {2}, ActivationMode : {3}, ThresoldExceedType : {4}", serverItConfElt.ServerITReference, item.InitialValue.ToString(), item.ThresholdValue.ToString(), item.ActivationMode.ToString(), item.ThresholdExceedType.ToString());
            }

            double? currentValue = ExtractValue(value, serverItConfElt);
            double? initialValue = item.InitialValue;
            // Stored even when null, so it mirrors the latest read rather than the latest good
            // one.
            item.CurrentValue = currentValue;

            if (currentValue.HasValue && initialValue.HasValue)
            {
                DeltaToThresholdComparer exceedComparer = new DeltaToThresholdComparer(item.ThresholdExceedType);

                // Example: initial 100 and current 106 give a delta of 6; with threshold 5 and
                // PositiveExceed the comparer returns 1.
                double currentDiffValue = currentValue.Value - initialValue.Value;


                switch (item.ActivationMode)
                {
                    // The alarm follows the comparer with no hysteresis. With threshold 5, a delta
                    // of 6 raises it, and a later delta of 4 or exactly 5 releases it; only flips
                    // set changed.
                    case ActivationMode.ActivateOnThresholdExceed:
                        if (exceedComparer.Compare(currentDiffValue, item.ThresholdValue) > 0)
                        {
                            if (!item.IsAlarmActive)
                            {
                                item.IsAlarmActive = true;
                                changed = true;

                                Logger.DebugFormat("Alarm become ACTIVE: (current value : {1} - initial value : {0}) exceed ThresholdValue: {2}, ActivationMode: {3}, ThresoldExceedType {4}, for ServerIT reference: {5}!", initialValue.ToString(), currentValue.ToString(), item.ThresholdValue.ToString(), item.ActivationMode.ToString(), item.ThresholdExceedType.ToString(), serverItConfElt.ServerITReference);
                            }
                        }
                        else
                        {
                            if (item.IsAlarmActive)
                            {
                                item.IsAlarmActive = false;
                                changed = true;

                                Logger.DebugFormat("Alarm become INACTIVE: (current value : {1} - initial value : {0}) is <= ThresholdValue: {2}, ActivationMode: {3}, ThresholdExceedType {4}, for ServerIT reference: {5}!", initialValue.ToString(), currentValue.ToString(), item.ThresholdValue.ToString(), item.ActivationMode.ToString(), item.ThresholdExceedType.ToString(), serverItConfElt.ServerITReference);
                            }
                        }
                        break;
                    // In this mode an exceeded threshold never releases the alarm; the exceed is
                    // kept until the period restarts, and the alarm is raised on a delta within the
                    // threshold only when none was exceeded in the period. The caller ends the
                    // period after each run's sample.
                    case ActivationMode.ActivateAtPeriodEndIfNoThresholdExceed:

                        if (exceedComparer.Compare(currentDiffValue, item.ThresholdValue) > 0)
                        {
                            // This class only ever sets HasThresholdBeenExceededDuringPeriod to
                            // true, and in this mode it never sets IsAlarmActive back to false.
                            changed = false;
                            item.HasThresholdBeenExceededDuringPeriod = true;
                            Logger.DebugFormat("Threshold has been reached during the period : (current value : {1} - initial value : {0}) exceed ThresholdValue: {2}, ActivationMode: {3}, ThresholdExceedType {4}, for ServerIT reference: {5}!", initialValue.ToString(), currentValue.ToString(), item.ThresholdValue.ToString(), item.ActivationMode.ToString(), item.ThresholdExceedType.ToString(), serverItConfElt.ServerITReference);
                        }
                        else
                        {
                            // Both flags are checked so the alarm is raised at most once. With
                            // threshold 5, initial 100 and samples 102 then 103, the first call
                            // raises it and the second finds it already active.
                            if (!item.IsAlarmActive && !item.HasThresholdBeenExceededDuringPeriod)
                            {
                                item.IsAlarmActive = true;
                                changed = true;

                                Logger.DebugFormat("Alarm become ACTIVE. current value : {4}, Intial value : {0}, ActivationMode: {1}, ThresholdExceedType : {3} for ServerIT reference: {2}!", initialValue.ToString(), item.ActivationMode.ToString(), serverItConfElt.ServerITReference, item.ThresholdExceedType.ToString(), currentValue.ToString());
                            }
                        }
                        break;
                }
            }

            if (changed)
                Logger.InfoFormat("Diffential Alarm CHANGED to {0} for {1}. ActionType: {2}",
                    item.IsAlarmActive,
                    serverItConfElt.ServerITReference, Config.ActionType);

            return changed;
        }

        /// <summary>
        /// A period is open exactly while InitialValue holds a number. The first call, any call
        /// after InitialValue is cleared, and any call after a failed first read all count as a
        /// start.
        /// </summary>
        private bool IsPeriodStart(ServerItConfEltSoftDifferentialAlarms item)
        {

            return !item.InitialValue.HasValue;
        }

        /// <summary>
        /// Reads one number from the sample, choosing how by the service type resolved from
        /// value.ServiceName rather than by the runtime type of value. Meter and temperature lists
        /// are indexed by the element's one-based Index, and a single temperature is read directly.
        /// Any other service, including one whose type cannot be resolved, uses value.Value as
        /// text. Returns null after logging when the index is past the list, the temperature is out
        /// of range, or the text does not parse.
        /// </summary>
        private double? ExtractValue(CValue value, IServerItConfElt serverItConfElt )
        {
            //gestion HT/TGBT
            Type svcType = Toolbox.CreateServiceTypeFromServiceName(value.ServiceName);
            double dValue;

            int index = serverItConfElt.Index;
            // Index is one-based; 0 or a negative index is read as the first entry.
            if (index < 1)
            {
                index = 1;
                Logger.WarnFormat("serverItConfElt.Index < 1: {0}, for ServerIT reference: {1}! So the value 1 will be take by default!", serverItConfElt.Index.ToString(), serverItConfElt.ServerITReference);
            }

            // Stays empty when the index is past the end of a list, which makes the parse below
            // fail and return null.
            string valStr = string.Empty;

            if (typeof(IMeters).IsAssignableFrom(svcType))
            {
                // Converts the one-based Index to a list position: Index 3 reads Meters[2], and
                // with only two meters it logs and falls through with an empty string.
                index--;
                if (index >= (value as IMeters).Meters.Count)
                {
                    Logger.ErrorFormat("serverItConfElt.Index: {0} > Meters.Count: {1}, for ServerIT reference: {2}!", (index + 1).ToString(), ((value as IMeters).Meters.Count + 1).ToString(), serverItConfElt.ServerITReference);
                }
                else
                {
                    // A meter without TotalValue also yields an empty string and so null. The
                    // value is formatted with the invariant culture to match the parse below.
                    valStr = (value as IMeters).Meters[index].TotalValue.HasValue ? (value as IMeters).Meters[index].TotalValue.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
                }
            }
            else if (typeof(ITempratures).IsAssignableFrom(svcType))
            {
                index--;
                if (index >= (value as ITempratures).Temperatures.Count)
                {
                    Logger.ErrorFormat("serverItConfElt.Index: {0} > Temperatures.Count: {1}, for ServerIT reference: {2}!", (index + 1).ToString(), ((value as ITempratures).Temperatures.Count + 1).ToString(), serverItConfElt.ServerITReference);
                }
                else
                {
                    if (!(value as ITempratures).Temperatures[index].IsOutOfRange)
                    {
                        valStr = (value as ITempratures).Temperatures[index].Value;
                    }
                    else
                    {
                        Logger.ErrorFormat("The retrieved value of temperature is invalid => temperature out of range!, for ServerIT reference: {0}!", serverItConfElt.ServerITReference);
                        return null;
                    }
                }
            }
            else if (typeof(ITemprature).IsAssignableFrom(svcType))
            {

                if (!(value as ITemprature).IsOutOfRange)
                {
                    valStr = (value as ITemprature).Value;
                }
                else
                {
                    Logger.ErrorFormat("The retrieved value of temperature is invalid => temperature out of range!, for ServerIT reference: {0}!", serverItConfElt.ServerITReference);
                    return null;
                }
            }
            else
            {
                // value.Value is rendered with its own ToString, so the parse below accepts it
                // only when that text uses a dot as decimal separator.
                valStr = value.Value.ToString();
            }

            // Only a leading sign and a decimal point are allowed. -12.5 parses, while 1,000, 1e3
            // or text with surrounding spaces fails and gives null.
            if (!Double.TryParse(valStr,
                                 NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                                 CultureInfo.InvariantCulture,
                                 out dValue))
            {
                Logger.ErrorFormat("Impossible to convert this value: {0} to a double, for ServerIT reference: {1}!", value.ToString(), serverItConfElt.ServerITReference);
                return null;
            }

            return dValue;
        }

        protected override ILog GetLogger()
        {
            return LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        }
    }
}
