/*
 * Akka.NET actor that keeps the list of events in memory, one entry per source and reason, each
 * with a history of start and end occurrences, and mirrors it to a JSON file in the working
 * directory. The constructor reloads that file, then schedules a SaveFile message to itself every
 * second. The file is rewritten only when a record has changed the list since the last save. Three
 * behaviors decide what each message does. While running it records events. While paused it
 * stashes records and Stop and allows Clean. While stopped it drops records. Resume returns to
 * running and replays anything stashed.
 */
using Akka.Actor;
using Akka.Dispatch;
using Newtonsoft.Json;
using Ixvetia.EnergyServer.Model;
using System;
using Ixvetia.EnergyServer.Infrastructure;
using log4net;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ixvetia.EnergyServer.Alarm
{
    class EventStorageActor : ReceiveActor, IWithUnboundedStash
    {
        #region Enum

        /// <summary>
        /// Commands come from other actors, and SaveFile also comes from this actor's own timer;
        /// what each one does depends on the current behavior.
        /// </summary>
        internal enum ActionCommand
        {
            SaveFile,
            ReadAll,
            ReadInProgress,
            Pause,
            Stop,
            Resume,
            Clean
        }

        #endregion

        #region Properties && Fields

        private const string storageFileJson = "EventInProgress.json";

        private static ILog _logger = LogManager.GetLogger(typeof(EventStorageActor));

        private string _filePathname;

        /// <summary>
        /// Each entry is unique per IdSource and Reason pair, as HandleEventRecordMessage builds
        /// it; ReadFile and HandleCommandClean replace the whole list.
        /// </summary>
        private List<EventsDefault> _events = new List<EventsDefault>();

        /// <summary>
        /// Set by every handled record and cleared by every HandleCommandSaveFile call, so the
        /// timer writes at most once per second and only after changes.
        /// </summary>
        private bool _toSave = false;
        #endregion

        #region Constructor

        public EventStorageActor()
        {
            _logger.Debug("Constructor EventStorage actor.");

            // Chemin de recherche du fichier
            _filePathname = string.Format(@"{0}\{1}", Directory.GetCurrentDirectory(), storageFileJson);

            // Lecture fichier EventInProgress
            ReadFile();
            LogEventsInProgress();

            // Tâche toutes les secondes.
            Infrastructure.EnergyServerActorSystem.Instance.ESActorSystem.Scheduler.ScheduleTellRepeatedly(
                TimeSpan.FromSeconds(0),
                TimeSpan.FromSeconds(1),
                Self,
                ActionCommand.SaveFile,
                ActorRefs.Nobody);

            // Registers the initial handlers; each Become call replaces them with another
            // behavior's set.
            InProgressBehavior();
        }

        /// <summary>
        /// Akka.NET assigns this because the actor implements IWithUnboundedStash; only the paused
        /// behavior stashes into it.
        /// </summary>
        public IStash Stash { get; set; }
        #endregion

        #region Behavior

        private void InProgressBehavior()
        {
            _logger.Info("The event storage actor is in state InProgressBehavior");

            Receive<EventRecordMessage>(value => this.HandleEventRecordMessage(value));
            Receive<ActionCommand>(command => command == ActionCommand.Pause, e =>
            {
                _logger.Info("ActionCommand.Pause");

                // The save is forced whatever _toSave holds, so the file matches the list at the
                // moment of pausing.
                HandleCommandSaveFile(true);

                Become(this.InPauseBehavior);
            });
            Receive<ActionCommand>(command => command == ActionCommand.Stop, e =>
            {
                _logger.Info("ActionCommand.Stop");

                // Clearing first makes the forced save write an empty JSON array, so a restart
                // reloads no events.
                _events.Clear();

                HandleCommandSaveFile(true);

                Become(this.InStopBehavior);
            });
            Receive<ActionCommand>(command => command == ActionCommand.Resume, e =>
            {
                // DO NOTHING
            });
            
            Receive<ActionCommand>(command => command == ActionCommand.ReadAll, e => this.HandleCommandReadAll());
            Receive<ActionCommand>(command => command == ActionCommand.ReadInProgress, e => this.HandleCommandReadInProgress());
            Receive<ActionCommand>(command => command == ActionCommand.SaveFile, e => this.HandleCommandSaveFile(_toSave));
            // Clean is accepted only while paused, when no records are being applied.
            Receive<ActionCommand>(command => command == ActionCommand.Clean, e => _logger.Info("ActionCommand.Clean not allowed"));

        }

        private void InPauseBehavior()
        {
            _logger.Info("The event storage actor is in state InPauseBehavior");

            Receive<EventRecordMessage>(value =>
            {
                _logger.DebugFormat("EventRecordMessage::Stash::{0}", value);
                
                // Stashed records are replayed in arrival order after Resume and are applied by
                // InProgressBehavior.
                this.Stash.Stash();
            });
            Receive<ActionCommand>(command => command == ActionCommand.Pause, e =>
            {
                // DO NOTHING
            });
            Receive<ActionCommand>(command => command == ActionCommand.Stop, value =>
            {
                _logger.DebugFormat("EventRecordMessage::Stash::{0}", value);

                // Stop is deferred rather than applied while paused: after Resume it is replayed
                // and handled by the running behavior, which clears and saves. It is logged under
                // the EventRecordMessage label.
                this.Stash.Stash();
            });
            Receive<ActionCommand>(command => command == ActionCommand.Resume, e =>
            {
                _logger.Info("ActionCommand.Resume");

                Become(this.InProgressBehavior);
                // Unstashed messages go back to the front of the mailbox and are handled by
                // InProgressBehavior once this handler returns.
                this.Stash.UnstashAll();
            });

            Receive<ActionCommand>(command => command == ActionCommand.ReadAll, e => this.HandleCommandReadAll());
            Receive<ActionCommand>(command => command == ActionCommand.ReadInProgress, e => this.HandleCommandReadInProgress());
            // Nothing can change the list while paused except Clean, and Clean saves on its own.
            Receive<ActionCommand>(command => command == ActionCommand.SaveFile, e => { });
            Receive<ActionCommand>(command => command == ActionCommand.Clean, e => this.HandleCommandClean());
        }

        private void InStopBehavior()
        {
            _logger.Info("The event storage actor is in state InStopBehavior");

            Receive<EventRecordMessage>(value =>
            {
                // Records are logged and dropped, not stashed, so events seen while stopped are
                // lost.
                _logger.DebugFormat("EventRecordMessage::{0}", value);
            });
            Receive<ActionCommand>(command => command == ActionCommand.Pause, e =>
            {
                // DO NOTHING
            });
            Receive<ActionCommand>(command => command == ActionCommand.Stop, e =>
            {
                // DO NOTHING
            });
            Receive<ActionCommand>(command => command == ActionCommand.Resume, e =>
            {
                _logger.Info("ActionCommand.Resume");

                Become(this.InProgressBehavior);
                this.Stash.UnstashAll();
            });

            // ReadAll still replies here, with the events held after the stop.
            Receive<ActionCommand>(command => command == ActionCommand.ReadAll, e => this.HandleCommandReadAll());
            Receive<ActionCommand>(command => command == ActionCommand.ReadInProgress, e => this.HandleCommandReadInProgress());
            Receive<ActionCommand>(command => command == ActionCommand.SaveFile, e => { });
            Receive<ActionCommand>(command => command == ActionCommand.Clean, e => { });
        }

        #endregion

        #region Handle

        private void HandleEventRecordMessage(EventRecordMessage currentRecord)
        {
            _logger.DebugFormat("EventRecordMessage={0}", currentRecord);

            // The key is the source id followed by the reason's name with no separator; source
            // "D1" with reason R gives "D1R".
            Func<string, EventReason, string> getKey = (idSource, reason) => string.Format("{0}{1}", idSource, reason);

            // Linear search over all events, so each record costs time in proportion to the list
            // size.
            var evt = _events.FirstOrDefault(item => getKey(item.IdSource, item.Reason) == getKey(currentRecord.IdSource, currentRecord.Reason));

            if (evt != null)
            {
                if (currentRecord.InProgress)
                {
                    // A record marked in progress opens a new occurrence on the existing event,
                    // even if the last one is still open.
                    evt.Occurences.Add(new Occurence { StartDate = currentRecord.Timestamp });
                }
                else
                {
                    // A record marked ended sets the end on the last occurrence and overwrites any
                    // end already there.
                    evt.Occurences.LastOrDefault().EndDate = currentRecord.Timestamp;
                }
            }
            else
            {
                EventsDefault newEvent = new EventsDefault(currentRecord);
                // The first record for a pair always opens an occurrence, whether its InProgress
                // flag is true or false.
                newEvent.Occurences.Add(new Occurence { StartDate = currentRecord.Timestamp });

                _events.Add(newEvent);
            }

            _toSave = true;
        }

        private void HandleCommandReadAll()
        {
            _logger.Info("ActionCommand.ReadAll");

            // ReadOnlyCollection wraps _events itself rather than a snapshot, so later changes the
            // actor makes to this list show through the reply.
            var response = new EventsCollectionResult(_events);

            this.Sender.Tell(response, this.Self);
        }

        private void HandleCommandReadInProgress()
        {
            _logger.Info("ActionCommand.ReadInProgress");

            // An event counts as in progress when its last occurrence has no end date; ToList
            // builds a separate list for the reply.
            var response = new EventsCollectionResult(_events.Where(item => !item.Occurences.Last().EndDate.HasValue).ToList());

            this.Sender.Tell(response, this.Self);
        }

        private void HandleCommandSaveFile(bool save)
        {
            if (save)
            {
                // The whole list is serialized each time, using the JSON names from the
                // EventsDefault attributes.
                string content = JsonConvert.SerializeObject(_events);

                // Passing false overwrites the file rather than appending to it.
                using (StreamWriter w = new StreamWriter(_filePathname, false))
                {
                    w.Write(content);
                }
            }
            // Wait for modifications observed
            _toSave = false;
        }

        private void HandleCommandClean()
        {
            _logger.Info("ActionCommand.Clean");

            // Keeps only events whose last occurrence is still open and whose source is still
            // registered, cuts their history to that last occurrence, and marks them not new. The
            // items are changed in place. For example, an event with occurrences closed then open,
            // on a registered device, is kept with just the open one.
            _events = _events
                .Where(item => !item.Occurences.Last().EndDate.HasValue)
                .Where(item => IsValid(item))
                .Select(item =>
                {
                    item.Occurences = new List<Occurence>() { item.Occurences.Last() };
                    item.IsNew = false;

                    return item;
                })
                .ToList();

            // Forced save, so the trimmed list replaces the file at once.
            HandleCommandSaveFile(true);

            LogEventsInProgress();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Find if the event from file is valid
        /// </summary>
        /// <param name="eventDefault">Event to check</param>
        /// <returns>True if Id Source is an id of current register DataHub</returns>
        private bool IsValid(EventsDefault eventDefault)
        {
            bool found = false;

            // Sources other than these three leave found false, so Clean drops them.
            switch (eventDefault.Source)
            {
                case EventSource.Device:
                    found = Infrastructure.Repository.DataLoggerRepository.Instance.Devices.ContainsKey(eventDefault.IdSource);
                    break;

                case EventSource.Variable:
                    found = Infrastructure.Repository.DataLoggerRepository.Instance.Variables.ContainsKey(eventDefault.IdSource);
                    break;

                case EventSource.RemoteServer:
                    // This matches when the server Id appears anywhere inside IdSource and the
                    // server is active; IdSource "srvA-link" matches an active server with Id
                    // "srvA".
                    found = Infrastructure.Repository.DataLoggerRepository.Instance.RemoteServers.Values.Any(item => eventDefault.IdSource.Contains(item.Id) && item.IsActive);
                    break;
            }

            return found;
        }

        /// <summary>
        /// Read a File in order to deserialize EventInProgress list
        /// </summary>
        private void ReadFile()
        {
            // Loading happens only into an empty list, so existing entries are never overwritten
            // here.
            if (File.Exists(_filePathname) && (_events == null || !_events.Any()))
            {
                using (StreamReader reader = new StreamReader(_filePathname))
                {
                    string json = reader.ReadToEnd();

                    // When the content deserializes to null, the current list is kept instead of
                    // becoming null.
                    _events = JsonConvert.DeserializeObject<List<EventsDefault>>(json) ?? _events;
                }
            }
        }

        private void LogEventsInProgress()
        {
            if (_events.Any())
            {
                // The count covers every stored event, not only those with an open occurrence.
                _logger.InfoFormat("Events in progress = {0}", _events.Count);
            }
        }
        #endregion
    }
}
