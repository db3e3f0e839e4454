using System;

namespace Ixvetia.EnergyServer.Alarm
{
    /// <summary>
    /// How long kept report mails live, and how many are always kept.
    /// </summary>
    class EmailCleanUpMessage
    {
        public TimeSpan BackupTime { get; set; }

        public int MinBackupReports { get; set; }
    }
}
