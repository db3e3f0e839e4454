// Stand-in for Rlc.Cron's CronSchedule: a parsed five-field cron expression (minute hour day month
// weekday); NCrontab does the parsing and the next-occurrence arithmetic.
using System;
using NCrontab;

namespace Rlc.Cron
{
    public class CronSchedule
    {
        private readonly CrontabSchedule _schedule;

        private CronSchedule(CrontabSchedule schedule)
        {
            _schedule = schedule;
        }

        public static CronSchedule Parse(string expression)
        {
            return new CronSchedule(CrontabSchedule.Parse(expression));
        }

        internal DateTime GetNextOccurrence(DateTime after)
        {
            return _schedule.GetNextOccurrence(after);
        }
    }
}
