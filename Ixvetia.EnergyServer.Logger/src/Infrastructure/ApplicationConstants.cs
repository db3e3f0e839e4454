/*
 * Names the log file and its relative folder, and sets the one-day retention for rolled copies.
 */
using System;

namespace Ixvetia.EnergyServer.Logger.Infrastructure
{
    class ApplicationConstants
    { 
        public const string LogFileName = "EventLog.log";
        public const string LocalLogFolder = "Logs";
        public static TimeSpan LogFileRetentionDelay = TimeSpan.FromDays(1);
    }
}
