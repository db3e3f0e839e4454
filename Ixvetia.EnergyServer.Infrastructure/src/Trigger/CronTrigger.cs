/*
 * Drives a trigger from a cron expression. Start builds a fresh Rlc.Cron object from the model's
 * expression, hooks its trigger, start and stop events, and starts it. Stop unhooks those events,
 * stops the object and drops the reference. Each wrapped event is raised again with this instance
 * as sender. Start and Stop share the instance lock, and both Stop and LastTrigger need an earlier
 * Start.
 */
using Rlc.Cron;
using Ixvetia.EnergyServer.Infrastructure.Trigger;
using Ixvetia.EnergyServer.Model;
using System;
using System.Collections.Generic;
using TriggerCron = Ixvetia.EnergyServer.Model.TriggerCron;
using model = Ixvetia.EnergyServer.Model;

namespace Ixvetia.EnergyServer.Infrastructure.Trigger
{
    /// <summary>
    /// Wraps an Rlc.Cron object built from a TriggerCron expression, and relays its events.
    /// </summary>
    public class CronTrigger : ITrigger
    {
        private CronObject _cron;
        private bool _start = true;

        /// <summary>
        /// Model is stored as the base Trigger type, and CreateCronObject casts it back to
        /// TriggerCron. The cast holds because the setter is private and only this constructor sets
        /// it.
        /// </summary>
        public CronTrigger(TriggerCron model)
        {
            Model = model;
        }

        #region ITrigger

        public event EventHandler OnNext;

        public event EventHandler OnStarted;

        public event EventHandler OnStopped;

        public void Start(bool fireOnStart)
        {
            lock (this)
            {
                // A default last-trigger time appears meant to make the schedule fire at once when
                // started; DateTime.Now waits for the next match.
                var dateTime = fireOnStart ? default(DateTime) : DateTime.Now;

                _cron = CreateCronObject(dateTime);
                // Handlers are attached before the object starts, so an OnStarted raised by
                // _cron.Start is passed on.
                SubscribeToEvents(_cron);
                _cron.Start();
            }
        }

        /// <summary>
        /// Requires a prior Start; otherwise _cron is null and this throws.
        /// </summary>
        public void Stop()
        {
            lock (this)
            {
                // Handlers are detached before stopping, so any OnStopped the cron object raises
                // from here on is not passed on.
                UnsubscribeFromEvents(_cron);
                _cron.Stop();
                _cron = null;
            }
        }

        public model.Trigger Model { get; private set; }

        /// <summary>
        /// Equality is decided by the model's Equals.
        /// </summary>
        public bool HasChanged(model.Trigger trigger)
        {
            return !Model.Equals(trigger);
        }
        #endregion

        #region Properties

        public DateTime LastTrigger
        {
            get
            {
                // _cron is null before Start and after Stop, so reading this property at those
                // times throws.
                return _cron.LastTigger;
            }
        }
        #endregion

        #region Private

        private CronObject CreateCronObject(DateTime lastTrigger)
        {
            CronSchedule cron = CronSchedule.Parse(((TriggerCron)Model).Expression);
            var schedules = new List<CronSchedule> { cron };
            // LastTrigger gets the time chosen in Start, either the default DateTime or the
            // current time.
            var cronContext = new CronObjectDataContext
            {
                Object = DateTime.Now,
                CronSchedules = schedules,
                LastTrigger = lastTrigger
            };
            return new CronObject(cronContext);
        }

        private void SubscribeToEvents(CronObject cron)
        {
            cron.OnCronTrigger += OnNextCron;
            cron.OnStarted += OnStartedCron;
            cron.OnStopped += OnStoppedCron;
        }

        private void UnsubscribeFromEvents(CronObject cron)
        {
            cron.OnCronTrigger -= OnNextCron;
            cron.OnStarted -= OnStartedCron;
            cron.OnStopped -= OnStoppedCron;
        }

        private void OnNextCron(CronObject cron)
        {
            if (OnNext != null)
            {
                // The handlers get a null EventArgs.
                OnNext(this, null);
                _start = false;
            }
        }

        private void OnStartedCron(CronObject cron)
        {
            if (OnStarted != null)
            {
                OnStarted(this, null);
            }
        }

        private void OnStoppedCron(CronObject cron)
        {
            if (OnStopped != null)
            {
                OnStopped(this, null);
            }
        }
        #endregion
    }
}
