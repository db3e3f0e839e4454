/*
 * Defines a trigger that fires on flagged weekdays once a time of day is reached. It is polled
 * through IsVerified, and both IsVerified and NextSupposedOccurency parse Precision as a TimeSpan.
 */
using System;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using log4net;

namespace Rennetix.ScheduleWCFSidesItf
{
    [Serializable]
    [DataContract]
    [Export(typeof (Trigger))]
    public class WeeklyTrigger : StartDateTrigger
    {
        private static readonly ILog _loggerTask = LogManager.GetLogger("SchedulerEngine");

        /// <summary>
        /// Makes the very first IsVerified call return false, whatever the time.
        /// </summary>
        private bool _onStart = true;

        public WeeklyTrigger(WeeklyTrigger trigger) : base(trigger)
        {
            DaysOfWeek = trigger.DaysOfWeek;
            Hour = trigger.Hour;
            Minute = trigger.Minute;
            Precision = trigger.Precision;
        }

        public WeeklyTrigger() : base(DateTime.Now, false)
        {
            // Holds one character per DayOfWeek index, where 0 is Sunday and '0' means off, so the
            // default fires on no day.
            DaysOfWeek = "0000000";
            Hour = 0;
            Minute = 0;
        }

        [DataMember]
        public string DaysOfWeek { get; set; }

        [DataMember]
        public Int16 Hour { get; set; }

        [DataMember]
        public Int16 Minute { get; set; }

        [DataMember]
        public string Precision { get; set; }

        public override bool IsVerified()
        {
            bool ret = false;
            DateTime current = DateTime.Now;
            // Precision must hold a TimeSpan string before this runs.
            TimeSpan time = TimeSpan.Parse(Precision);
            if (current > StartDate && _onStart == false)
            {
                // Stops the trigger from firing again on a date already stored in LastOccurency.
                if (LastOccurency.Date != current.Date)
                {
                    // With Hour=8 and Minute=30, the check passes at 9:10 because the hour is
                    // greater, passes at 8:40, and fails at 8:10.
                    if (DaysOfWeek[(int) current.DayOfWeek] != '0'
                        && (DateTime.Now.Hour > Hour || ((DateTime.Now.Hour >= Hour) && (DateTime.Now.Minute >= Minute))))
                    {
                        ret = true;
                    }
                }
            }
            _onStart = false;
            return ret;
        }

        public override DateTime NextSupposedOccurency()
        {
            // Schedules the next poll one Precision interval from now.
            return DateTime.Now.Add(TimeSpan.Parse(Precision));
        }

        public override string ToString()
        {
            return string.Format("{0}::DaysOfWeek={1}::Hour={2}::Minute={3}:Precision={4}", base.ToString(), DaysOfWeek, Hour, Minute,
                                 Precision);
        }

        public override object Clone()
        {
            return new WeeklyTrigger(this);
        }
    }
}
