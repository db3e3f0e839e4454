// Stand-in for Rlc.Cron's CronObject: once started, raises OnCronTrigger at each time its schedules
// name (at once if one fell due since LastTrigger), until stopped.
using System;
using System.Linq;
using System.Threading;

namespace Rlc.Cron
{
    public class CronObject
    {
        private static readonly TimeSpan MaxWait = TimeSpan.FromHours(1);
        private readonly CronObjectDataContext _context;
        private readonly object _lock = new object();
        private Timer _timer;

        public CronObject(CronObjectDataContext context)
        {
            _context = context;
        }

        public event CronObjectEventHandler OnCronTrigger;

        public event CronObjectEventHandler OnStarted;

        public event CronObjectEventHandler OnStopped;

        public DateTime LastTigger
        {
            get { return _context.LastTrigger; }
        }

        public void Start()
        {
            lock (_lock)
            {
                if (_timer != null)
                    return;
                _timer = new Timer(state => Tick());
            }
            OnStarted?.Invoke(this);
            Tick();
        }

        public void Stop()
        {
            lock (_lock)
            {
                if (_timer == null)
                    return;
                _timer.Dispose();
                _timer = null;
            }
            OnStopped?.Invoke(this);
        }

        private void Tick()
        {
            DateTime now = DateTime.Now;
            DateTime next = _context.CronSchedules.Min(schedule => schedule.GetNextOccurrence(_context.LastTrigger));
            if (next <= now)
            {
                lock (_lock)
                {
                    if (_timer == null)
                        return;
                    _context.LastTrigger = now;
                }
                OnCronTrigger?.Invoke(this);
                next = _context.CronSchedules.Min(schedule => schedule.GetNextOccurrence(now));
            }
            lock (_lock)
            {
                // Long waits are cut into hours so a far-off date never overflows the timer.
                TimeSpan wait = next - DateTime.Now;
                _timer?.Change(wait < TimeSpan.Zero ? TimeSpan.Zero : (wait > MaxWait ? MaxWait : wait), Timeout.InfiniteTimeSpan);
            }
        }
    }
}
