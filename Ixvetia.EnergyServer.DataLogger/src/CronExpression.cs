using System;
using System.Linq;

namespace Ixvetia.EnergyServer.DataLogger
{
    /// <summary>
    /// Cron expression used to compute a logging cycle
    /// </summary>
    public class CronExpression
    {
        /// <summary>
        /// Holds the full text only when built from a single string; the five-part constructor
        /// leaves it null, so ToTimeSpan must not be called on such an instance.
        /// </summary>
        private string _cronExpression;

        /// <SUMMARY>
        /// Initializes a new instance of the CronExpression class
        /// </SUMMARY>
        public CronExpression() : this("*", "*", "*", "*", "*") { }

        /// <SUMMARY>
        /// Initializes a new instance of the CronExpression class
        /// Format: [minute] [hour] [day of month] [month] [day of week]
        /// </SUMMARY>
        /// <PARAM name="cronExpression">A cron expression to parse</PARAM>
        public CronExpression(string cronExpression)
        {
            // Fields are split on single spaces, so at least five space-separated parts are
            // required; doubled spaces shift the fields and fewer than five parts throw
            // IndexOutOfRangeException.
            var parts = cronExpression.Split(' ');
            _cronExpression = cronExpression;
            Minutes = parts[0];
            Hours = parts[1];
            Days = parts[2];
            Months = parts[3];
            DaysOfWeek = parts[4];
        }

        /// <SUMMARY>
        /// Initializes a new instance of the CronExpression class
        /// </SUMMARY>
        /// <PARAM name="minutes">Initial value of the Minutes property.</PARAM>
        /// <PARAM name="hours">Initial value of the Hours property.</PARAM>
        /// <PARAM name="days">Initial value of the Days property.</PARAM>
        /// <PARAM name="months">Initial value of the Months property.</PARAM>
        /// <PARAM name="daysOfWeek">Initial value of the DaysOfWeek property.</PARAM>
        public CronExpression(string minutes, string hours, string days, string months, string daysOfWeek)
        {
            if (String.IsNullOrEmpty(minutes)) { throw new ArgumentNullException("minutes"); }
            if (String.IsNullOrEmpty(hours)) { throw new ArgumentNullException("hours"); }
            if (String.IsNullOrEmpty(days)) { throw new ArgumentNullException("days"); }
            if (String.IsNullOrEmpty(months)) { throw new ArgumentNullException("months"); }
            if (String.IsNullOrEmpty(daysOfWeek)) { throw new ArgumentNullException("daysOfWeek"); }
            Minutes = minutes;
            Hours = hours;
            Days = days;
            Months = months;
            DaysOfWeek = daysOfWeek;
        }
        /// <SUMMARY>
        /// Gets or sets the minutes portion of the cron expression
        /// Possible Values: * , - /
        /// </SUMMARY>
        public String Minutes { get; set; }
        /// <SUMMARY>
        /// Gets or sets the hours portion of the cron expression
        /// Possible Values: * , - /
        /// </SUMMARY>
        public String Hours { get; set; }
        /// <SUMMARY>
        /// Gets or sets the days portion of the cron expression
        /// Possible Values:  * , - /
        /// </SUMMARY>
        public String Days { get; set; }
        /// <SUMMARY>
        /// Gets or sets the months portion of the cron expression
        /// </SUMMARY>
        public String Months { get; set; }
        /// <SUMMARY>
        /// Gets or sets the days of the week portion of the cron expression
        /// </SUMMARY>
        public String DaysOfWeek { get; set; }
        internal TimeSpan ToTimeSpan()
        {
            TimeSpan timespan;
            if (this.IsInterval())
            {
                // If the '/' is only in the day, month or weekday field, HoursEvery returns 0 and
                // the cycle is a zero TimeSpan.
                timespan = IsMinuteInterval() ? TimeSpan.FromMinutes(MinutesEvery()) : TimeSpan.FromHours(HoursEvery());
            }
            else
            {
                timespan = DaysOfWeek == "*" ? TimeSpan.FromDays(1) : TimeSpan.FromDays(7);
            }
            return timespan;
        }
        private bool IsInterval(string value)
        {
            return value.Contains('/');
        }

        private bool IsMinuteInterval()
        {
            return IsInterval(Minutes);
        }

        private int MinutesEvery()
        {
            var result = 0;
            if (IsInterval(Minutes))
            {
                result = Convert.ToInt32(Minutes.Split('/')[1]);
            }
            return result;
        }

        private int HoursEvery()
        {
            var result = 0;
            if (IsInterval(Hours))
            {
                result = Convert.ToInt32(Hours.Split('/')[1]);
            }
            return result;
        }

        private bool IsInterval()
        {
            // Checks the whole expression rather than a single field.
            return _cronExpression.Contains('/');
        }
    }
}
