using System;
using Rennetix.ScheduleWCFSidesItf;
using Xunit;

namespace Rennetix.Tests.Schedule
{
    /// <summary>When the triggers a task is given let it run.</summary>
    public class TriggerTests
    {
        // A cyclic task first waits a random 10 to 120 s, then runs once per period.
        [Fact]
        public void ACyclicTriggerWaitsForItsStartThenFiresOncePerPeriod()
        {
            var trigger = new CyclicFreqTrigger(TimeSpan.FromMinutes(15));

            Assert.False(trigger.IsVerified());
            Assert.InRange(trigger.NextSupposedOccurency() - DateTime.Now, TimeSpan.FromSeconds(9), TimeSpan.FromSeconds(120));
            Assert.False(trigger.IsVerified());
            Assert.True(trigger.IsVerified());

            trigger.TriggerHasBeenActivated();
            Assert.False(trigger.IsVerified());
            Assert.Equal(trigger.LastOccurency.AddMinutes(15), trigger.NextSupposedOccurency());
        }

        // Runs on the days marked in DaysOfWeek (Sunday first) once the hour has come, once a day,
        // and never on the check made when the task starts.
        [Fact]
        public void AWeeklyTriggerFiresOnceOnTheMarkedDays()
        {
            var today = (int)DateTime.Now.DayOfWeek;
            var marked = new WeeklyTrigger { DaysOfWeek = "0000000".Remove(today, 1).Insert(today, "1"), Precision = "00:01:00", StartDate = DateTime.Now.AddMinutes(-1) };
            var unmarked = new WeeklyTrigger { DaysOfWeek = "1111111".Remove(today, 1).Insert(today, "0"), Precision = "00:01:00", StartDate = DateTime.Now.AddMinutes(-1) };

            Assert.False(marked.IsVerified());
            Assert.True(marked.IsVerified());
            marked.TriggerHasBeenActivated();
            Assert.False(marked.IsVerified());

            unmarked.IsVerified();
            Assert.False(unmarked.IsVerified());
        }

        [Fact]
        public void AStartDateTriggerFiresOnceWhenItsDateHasCome()
        {
            var start = DateTime.Now.AddHours(1);
            var later = new StartDateTrigger(start, true);
            var due = new StartDateTrigger(DateTime.Now.AddSeconds(-1), true);

            Assert.False(later.IsVerified());
            Assert.Equal(start, later.NextSupposedOccurency());
            Assert.True(due.IsVerified());
            due.TriggerHasBeenActivated();
            Assert.False(due.IsVerified());
            Assert.Equal(DateTime.MaxValue, due.NextSupposedOccurency());
        }

        // Fires when its task starts, then never again.
        [Fact]
        public void AOneShotTriggerFiresOnce()
        {
            var trigger = new OneShotTrigger();

            Assert.True(trigger.IsVerified());
            trigger.TriggerHasBeenActivated();
            Assert.Equal(DateTime.MaxValue, trigger.NextSupposedOccurency());
        }
    }
}
