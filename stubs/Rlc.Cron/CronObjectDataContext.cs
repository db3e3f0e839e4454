// Stand-in for Rlc.Cron's CronObjectDataContext: what a cron object runs on - its schedules, the
// time it last fired (a time long past makes it fire at once on start) and a caller's object.
using System;
using System.Collections.Generic;

namespace Rlc.Cron
{
    public class CronObjectDataContext
    {
        public object Object { get; set; }

        public List<CronSchedule> CronSchedules { get; set; }

        public DateTime LastTrigger { get; set; }
    }
}
