/*
 * Lets app settings override the backup and scheduling defaults that the nested ActivityReport and
 * DataLogger classes start with. The outer static constructor reads each key and writes it into
 * the nested properties. The first access to either nested class runs its own static constructor,
 * which calls the empty Initialize method. That call is what forces the outer static constructor
 * to run. A key that is missing, or a number that does not parse as an int, leaves the default in
 * place.
 */
using System;
using System.Configuration;
using TimeSpan = System.TimeSpan;

namespace Ixvetia.EnergyServer.Infrastructure
{
    public static class ApplicationConfiguration
    {
        static ApplicationConfiguration()
        {
            // Only a missing key (null) falls back here. A present value is taken as the cron
            // string without any checking.
            ActivityReport.CronTrigger = ConfigurationManager.AppSettings["ActivityReport.CronTrigger"] ?? ActivityReport.CronTrigger;
            int days;
            // A day count becomes a TimeSpan: "3" gives three days, while a value such as "abc"
            // keeps the seven-day default. The days variable is reused for the backup counts
            // below.
            ActivityReport.BackupTime = int.TryParse(ConfigurationManager.AppSettings["ActivityReport.BackupTimeInDays"], out days) ? TimeSpan.FromDays(days) : ActivityReport.BackupTime;
            ActivityReport.MinBackupNumber = int.TryParse(ConfigurationManager.AppSettings["ActivityReport.MinBackupNumber"], out days) ? days : ActivityReport.MinBackupNumber;

            DataLogger.CronTrigger = ConfigurationManager.AppSettings["DataLogger.CronTrigger"] ?? DataLogger.CronTrigger;
            DataLogger.BackupTimeLog = int.TryParse(ConfigurationManager.AppSettings["DataLogger.BackupTimeInDaysLog"], out days) ? TimeSpan.FromDays(days) : DataLogger.BackupTimeLog;
            DataLogger.MinBackupNumberLog = int.TryParse(ConfigurationManager.AppSettings["DataLogger.MinBackupNumberLog"], out days) ? days : DataLogger.MinBackupNumberLog;
            DataLogger.BackupTimeData = int.TryParse(ConfigurationManager.AppSettings["DataLogger.BackupTimeInDaysData"], out days) ? TimeSpan.FromDays(days) : DataLogger.BackupTimeData;
            DataLogger.MinBackupNumberData = int.TryParse(ConfigurationManager.AppSettings["DataLogger.MinBackupNumberData"], out days) ? days : DataLogger.MinBackupNumberData;
        }

        /// <summary>
        /// Does nothing itself; calling it from the nested static constructors makes the runtime
        /// run the outer static constructor first. Without these calls the nested defaults would
        /// never be overwritten.
        /// </summary>
        private static void Initialize()
        {
        }

        public static class ActivityReport
        {
            public static TimeSpan BackupTime { get; internal set; } = TimeSpan.FromDays(7);

            public static int MinBackupNumber { get; internal set; } = 10;

            public static string CronTrigger { get; internal set; } = "0 2 * * *";

            /// <summary>
            /// The field defaults above are already set when this body calls Initialize, so the
            /// outer constructor's fallbacks read them.
            /// </summary>
            static ActivityReport()
            {
                ApplicationConfiguration.Initialize();
            }
        }

        public static class DataLogger
        {
            public static TimeSpan BackupTimeLog { get; internal set; } = TimeSpan.FromDays(7);

            public static int MinBackupNumberLog { get; internal set; } = 10;

            public static TimeSpan BackupTimeData { get; internal set; } = TimeSpan.FromDays(7);

            public static int MinBackupNumberData { get; internal set; } = 10;

            public static string CronTrigger { get; internal set; } = "0 2 * * *";

            static DataLogger()
            {
                ApplicationConfiguration.Initialize();
            }
        }
    }
}
