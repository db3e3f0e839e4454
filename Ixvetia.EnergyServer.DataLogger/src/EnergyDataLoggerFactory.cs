/*
 * Builds a file-based data logger for a publication job from its cron trigger. The public method
 * casts the job to dynamic, so the overload is chosen from the job's runtime type. A
 * JobRemoteServerPublicationDataType reaches the specific overload, and any other Job reaches the
 * fallback, which logs and returns null. The specific overload turns the cron expression into a
 * logging cycle and picks, by publication type, the filter that decides which variables the logger
 * accepts. Callers get null for a wrong job type, a non-cron trigger or an unlisted publication
 * type.
 */
using log4net;
using Ixvetia.EnergyServer.Model;

namespace Ixvetia.EnergyServer.DataLogger
{
    using System;

    internal static class EnergyDataLoggerFactory
    {
        private static ILog _logger = LogManager.GetLogger(typeof(EnergyDataLoggerFactory));
        public static IEnergyDataLogger CreateDataLogger(Job job, Trigger trigger)
        {
            // trigger as TriggerCron yields null for any other trigger type; the dynamic overload
            // binding is resolved at run time on each call.
            return InternalCreateDataLogger((dynamic)job, trigger as TriggerCron);
        }

        #region Private Methods
        /// <summary>
        /// Chosen at run time only when no more specific overload fits the job's type.
        /// </summary>
        private static IEnergyDataLogger InternalCreateDataLogger(Job job, TriggerCron trigger)
        {
            EnergyDataLoggerFactory._logger.ErrorFormat("Unable to create the DataLogger for the Job '{0}'", job.GetType());
            return null;
        }

        private static FileEnergyDataLogger InternalCreateDataLogger(JobRemoteServerPublicationDataType job, TriggerCron trigger)
        {
            FileEnergyDataLogger dataLogger = null;
            // A non-cron trigger becomes null here; it is logged and no logger is created.
            if (trigger == null)
            {
                EnergyDataLoggerFactory._logger.ErrorFormat("Unable to create the DataLogger for the Job '{0}' without a cron trigger", job.GetType());
                return null;
            }
            var cronExpression = new CronExpression(trigger.Expression);
            var cycle = cronExpression.ToTimeSpan();
            switch (job.DataPublication)
            {
                case DataPublicationType.LoadCurve:
                    // Load-curve measures and ordinary measures are split on the Type string, so each
                    // measure variable lands in exactly one of these two loggers.
                    dataLogger = new FileEnergyDataLogger(job, cycle, variable => variable is VariableMeasure && variable.Type == VariableType.LC.ToString());
                    break;
                case DataPublicationType.Measure:
                    dataLogger = new FileEnergyDataLogger(job, cycle, variable => variable is VariableMeasure && variable.Type != VariableType.LC.ToString());
                    break;
                case DataPublicationType.Index:
                    // Index takes meter variables, Alarm takes alarm variables and State takes
                    // digital variables; each predicate is a runtime type test.
                    dataLogger = new FileEnergyDataLogger(job, cycle, variable => variable is VariableMeter);
                    break;
                case DataPublicationType.Alarm:
                    dataLogger = new FileEnergyDataLogger(job, cycle, variable => variable is VariableAlarm);
                    break;
                case DataPublicationType.State:
                    dataLogger = new FileEnergyDataLogger(job, cycle, variable => variable is VariableDigital);
                    break;
                // A publication type without a case leaves dataLogger null, and that null is
                // returned.
                default:
                    EnergyDataLoggerFactory._logger.ErrorFormat("Unable to create the DataLogger for the data publication type '{0}'", job.DataPublication);
                    break;
            }

            return dataLogger;
        }
        #endregion
    }
}
