/*
 * Tracks remote server communication failures and records each opening and closing of one with the
 * event storage actor. Open issues live in _failureInProgress, keyed by reason, each listing
 * primary keys made from a server id and an optional file name; they are reloaded from storage on
 * start and restart. A message opens an issue when it is in progress and not yet listed, and
 * closes it when it is no longer in progress, which can also close the server's
 * RemoteServerSendFileFailure issue. Repository changes arrive as a RepositoryUpdate command,
 * which clears transfer issues once log file transfer is off.
 */
using Akka.Actor;
using log4net;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Infrastructure.Repository;
using Ixvetia.EnergyServer.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;



namespace Ixvetia.EnergyServer.Alarm
{
    public class CommunicationEventCollectorActor : ReceiveActor
    {
        enum Command
        {
            RepositoryUpdate
        }
        private static ILog _logger = LogManager.GetLogger(typeof(CommunicationEventCollectorActor));

        /// <summary>
        /// Open issues by reason; an issue counts as open exactly while its primary key is in the
        /// list for its reason.
        /// </summary>
        private Dictionary<EventReason, List<string>> _failureInProgress;
        /// <summary>
        /// Server matched by the message being processed; set at the start of Process and read by
        /// the helpers it calls.
        /// </summary>
        private RemoteServer _remoteServer;

        public CommunicationEventCollectorActor()
        {
            _failureInProgress = new Dictionary<EventReason, List<string>>();

            _logger.Debug("Constructor CommunicationEventCollector actor.");

            Receive<RemoteServerEventMessage>((RemoteServerEventMessage remoteserverevt) => Process(remoteserverevt));
            Receive<Command>((Command command) => command == Command.RepositoryUpdate, (Command _) => HandleCommandRepositoryUpdate());
        }

        protected override void PreStart()
        {
            _logger.Debug("Start CommunicationEvent actor.");

            base.PreStart();

            // Loads open issues before any message is handled, so closing messages find their
            // keys.
            InitializeIssuesInProgress();

            // The event fires outside the actor, so the handler only tells the actor a command and
            // the repository is read later in the actor's own message loop.
            DataLoggerRepository.Instance.RepositoryChanged += (sender, e) => AlarmActorSystem.Instance.CommunicationEventCollectorActor.Tell(Command.RepositoryUpdate);
            // Runs once at start, so a switch-off of log file transfer made before the actor
            // existed is applied too.
            HandleCommandRepositoryUpdate();
        }

        protected override void PreRestart(Exception reason, object message)
        {
            _logger.Debug("Restart CommunicationEvent actor.");

            base.PreRestart(reason, message);

            InitializeIssuesInProgress();

            DataLoggerRepository.Instance.RepositoryChanged += (sender, e) => AlarmActorSystem.Instance.CommunicationEventCollectorActor.Tell(Command.RepositoryUpdate);
            HandleCommandRepositoryUpdate();
        }

        private void Process(RemoteServerEventMessage remoteServerEvent)
        {
            // The key is built from _remoteServer and the message's file name, both read when it
            // is called, so it must run after the lookup below; server id RS1 with file a.csv
            // gives RS1_a.csv, and no file name gives RS1.
            Func<string, string, string> calcul_primary_key = (Id, fileName) => fileName != null ? string.Format("{0}_{1}", _remoteServer.Id, remoteServerEvent.Filename) : _remoteServer.Id;

            // A message is matched to the first active server whose endpoint address equals its
            // server name; a message with no such server is dropped.
            _remoteServer = DataLoggerRepository.Instance.RemoteServers.Values.FirstOrDefault(srv => srv.EndPoint.Address == remoteServerEvent.ServerName && srv.IsActive);
            if (_remoteServer != null)
            {
                // The list for a reason is created on first use, so UpdateInProgressEvents always
                // gets a list to update.
                if (!_failureInProgress.ContainsKey(remoteServerEvent.ReasonType))
                {
                    _failureInProgress.Add(remoteServerEvent.ReasonType, new List<string>());
                }
                UpdateInProgressEvents(remoteServerEvent, _failureInProgress[remoteServerEvent.ReasonType],
                                       calcul_primary_key(_remoteServer.Id, remoteServerEvent.Filename));
            }
        }

        private void UpdateInProgressEvents(RemoteServerEventMessage remoteServerEvent, List<string> currentInProgressEvents, string primaryKey)
        {
            EventRecordMessageFactory eventRecordMessageFactory = new EventRecordMessageFactory();
            EventRecordMessage eventMessage = null;

            // Four cases: unknown and in progress opens the issue; unknown and not in progress can
            // only close the server-wide send failure; known and not in progress closes the issue;
            // known and still in progress does nothing.
            if (!currentInProgressEvents.Contains(primaryKey))
            {
                if (remoteServerEvent.InProgress)
                {
                    currentInProgressEvents.Add(primaryKey);

                    eventMessage = eventRecordMessageFactory.Create(true, remoteServerEvent, _remoteServer, primaryKey, EventSource.RemoteServer, remoteServerEvent.ReasonType);
                    AlarmActorSystem.Instance.EventStorageActor.Tell(eventMessage);

                }
                else
                {
                    // issue for default recpient need to be removed 
                    if (IsDefaultCommunicationInProgress())
                    {
                        // The server-wide send failure is keyed by the bare server id, so it is
                        // removed and recorded under that key and reason rather than those of the
                        // message.
                        _failureInProgress[EventReason.RemoteServerSendFileFailure].Remove(_remoteServer.Id);
                        eventMessage = eventRecordMessageFactory.Create(true, remoteServerEvent, _remoteServer, _remoteServer.Id, EventSource.RemoteServer, EventReason.RemoteServerSendFileFailure);
                        AlarmActorSystem.Instance.EventStorageActor.Tell(eventMessage);
                    }
                }
            }
            else // issue is still in progress: check if the issue should be resolved
            {

                if (!remoteServerEvent.InProgress)
                {
                    currentInProgressEvents.Remove(primaryKey);

                    eventMessage = eventRecordMessageFactory.Create(true, remoteServerEvent, _remoteServer, primaryKey, EventSource.RemoteServer, remoteServerEvent.ReasonType);
                    AlarmActorSystem.Instance.EventStorageActor.Tell(eventMessage);

                    // Closing a send failure leaves the bare-server-id entry of that reason in
                    // place; closing any other reason closes that entry as well.
                    if (remoteServerEvent.ReasonType != EventReason.RemoteServerSendFileFailure)
                    {
                        // issue for default recipient need to be removed too
                        if (IsDefaultCommunicationInProgress())
                        {
                            _failureInProgress[EventReason.RemoteServerSendFileFailure].Remove(_remoteServer.Id);
                            eventMessage = eventRecordMessageFactory.Create(true, remoteServerEvent, _remoteServer, _remoteServer.Id, EventSource.RemoteServer, EventReason.RemoteServerSendFileFailure);
                            AlarmActorSystem.Instance.EventStorageActor.Tell(eventMessage);
                        }
                    }
                }
            }
        }

        private bool IsDefaultCommunicationInProgress()
        {
            // ContainsKey is checked first because the indexer throws when no send failure has
            // been recorded yet.
            return _failureInProgress.ContainsKey(EventReason.RemoteServerSendFileFailure) && _failureInProgress[EventReason.RemoteServerSendFileFailure].Contains(_remoteServer.Id);
        }

        private void InitializeIssuesInProgress()
        {
            List<System.Tuple<string, EventReason>> issuesInProgress = new List<System.Tuple<string, EventReason>>(); 

            // Blocks on Result until the storage actor answers, so the actor handles no messages
            // before its open issues are loaded.
            Task<EventsCollectionResult> response = AlarmActorSystem.Instance.EventStorageActor.Ask<EventsCollectionResult>(EventStorageActor.ActionCommand.ReadInProgress);

            if (response.Result != null)
            {
                // Only remote server events are kept, and each adds its IdSource to the list for
                // its reason without checking for an entry already there.
                issuesInProgress = response.Result.Events.Where((EventsDefault item) => item.Source == EventSource.RemoteServer).
                                                      Select((EventsDefault item) => new System.Tuple<string, EventReason>(item.IdSource, item.Reason)).ToList();

                issuesInProgress.ForEach((System.Tuple<string, EventReason> RSEvent) =>
                {
                    if (!_failureInProgress.ContainsKey(RSEvent.Item2))
                        _failureInProgress.Add(RSEvent.Item2, new List<string> { RSEvent.Item1 });
                    else
                        _failureInProgress[RSEvent.Item2].Add(RSEvent.Item1);
                });
            }

            _logger.InfoFormat("Remote server issues in progress = {0}", issuesInProgress.Count);
        }

        private void HandleCommandRepositoryUpdate()
        {
            // Uses the first active server; when there is none, the null-conditional yields null,
            // which is not false, so nothing is cleared.
            RemoteServer currentRemoteSever = DataLoggerRepository.Instance.RemoteServers.Values.FirstOrDefault((RemoteServer item) => item.IsActive);
            if (currentRemoteSever?.TransfertLogFile == false)
            {
                if (_failureInProgress.ContainsKey(EventReason.TransfertFileExternalToLocal))
                {
                    EventRecordMessageFactory eventRecordMessageFactory = new EventRecordMessageFactory();

                    List<string> issuesInProgress = _failureInProgress[EventReason.TransfertFileExternalToLocal];
                    foreach (string primaryKey in issuesInProgress)
                    {
                        // Each open transfer issue gets a CLEAR record with a fresh id and the
                        // current local time, keyed by its stored primary key.
                        EventRecordMessage eventMessage = new EventRecordMessage(false, Guid.NewGuid().ToString(), DateTime.Now,
                            primaryKey, EventSource.RemoteServer, EventReason.TransfertFileExternalToLocal, EventGravity.CLEAR, true, new Dictionary<string, string>());

                        AlarmActorSystem.Instance.EventStorageActor.Tell(eventMessage);
                    }

                    // The whole reason is dropped after the loop, since removing entries while
                    // iterating the list would throw.
                    _failureInProgress.Remove(EventReason.TransfertFileExternalToLocal);
                }
            }
        }
    }
}
