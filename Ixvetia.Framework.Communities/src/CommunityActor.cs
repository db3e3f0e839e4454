/*
 * Base class for a participant in a named community that talks over MQTT. It connects with a
 * client id unique to the instance, subscribes to control and actor topics for its community and
 * for its own random Uuid, and routes incoming messages to abstract handlers. Outgoing traffic
 * goes through the Say, Ask and Reply helpers, which fill topic templates and mirror each publish
 * as a local event on OnCommunityEvent. Broker events drive the lifecycle: Initialize wires the
 * handlers, the subscriptions and a paused heartbeat timer, Connect unpauses it and calls Started,
 * and close, reconnect or error pause it again.
 */
using Ixvetia.Framework.MQTT;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Ixvetia.Framework.Communities.Events;
using Ixvetia.Framework.Communities.Mqtt;
using Ixvetia.Framework.Extension;

namespace Ixvetia.Framework.Communities
{
    /// <summary>
    /// Subclasses supply which uuids to watch, which uuids receive this actor's heartbeats, and how
    /// control and actor messages are handled; nothing is connected until Start is called.
    /// </summary>
    public abstract class CommunityActor : ICommunityActor
    {
        #region Private_Fields

        /// <summary>
        /// One client serves every publish and subscription; its OnMessage and OnBrokerEvent
        /// streams feed all the handlers below.
        /// </summary>
        private MQTTClient _mqttClient = new MQTTClient();

        /// <summary>
        /// Liveness record per watched uuid. It is filled lazily by CheckWhatchedHeartbeatsHealth
        /// and refreshed by heartbeat control messages; no code here removes entries.
        /// </summary>
        private Dictionary<string, WatchedHeartbeat> _watchedHeartbeats =
            new Dictionary<string, WatchedHeartbeat>();

        /// <summary>
        /// These subjects back the public observables; what is pushed here stays local and is not
        /// published to the broker.
        /// </summary>
        private readonly ISubject<ICommunityEvent> _communityEventSubject = new Subject<ICommunityEvent>();
        private readonly ISubject<ICommunityException> _communityExceptionSubject = new Subject<ICommunityException>();

        /// <summary>
        /// Gate read by the heartbeat timer's filter: the timer keeps ticking, but its ticks are
        /// dropped while this is false.
        /// </summary>
        private bool _heartbeatsRunning;
        private IObservable<Int64> _heartbeartsTimer;

        #endregion Private_Fields

        #region Protected_Fields

        /// <summary>
        /// Uuid placeholder meaning every actor; the Say, Ask and Reply overloads without a target
        /// list address it.
        /// </summary>
        protected static readonly string PUBLIC_UUID_KEY = "all";

        /// <summary>
        /// Ask gives up after 5 s without a further reply and returns what it has collected.
        /// </summary>
        private static readonly TimeSpan TIMING_ASK_TIMEOUT = TimeSpan.FromMilliseconds(5 * 1000);
        private static readonly TimeSpan TIMING_HEARTBEAT_DELAY = TimeSpan.FromMilliseconds(20 * 1000);
        /// <summary>
        /// With the 20 s delay, a watched uuid is declared dead after 3 × 20 = 60 s without a
        /// heartbeat.
        /// </summary>
        private static readonly uint TIMING_HEARTBEAT_COUNT_BEFORE_DEATH = uint.Parse("3");

        #endregion Protected_Fields

        #region Public_Properties
        public string Community { get; protected set; }
        public string Uuid { get; protected set; }
        public IObservable<ICommunityEvent> OnCommunityEvent => _communityEventSubject;
        public IObservable<ICommunityException> OnCommunityException => _communityExceptionSubject;
        #endregion Public_Properties

        #region Public_Constructors

        /// <summary>
        /// Broker events are subscribed here, before Start can connect, so the handlers exist when
        /// the connection events arrive.
        /// </summary>
        public CommunityActor(String community)
        {
            this.Community = community;
            // A fresh random id per instance; it names this actor's private topics and forms part
            // of the MQTT client id.
            this.Uuid = Guid.NewGuid().ToString();

            SubscribeToBrokerEvents();
        }

        #endregion Public_Constructors

        #region Public_Abstract_Methods

        /// <summary>
        /// Both lists are read again on every timer tick, so they can change while the actor runs.
        /// </summary>
        protected abstract String[] GetWatchedHeartbeats();
        protected abstract String[] GetHeartbeatsWatchers();

        protected abstract void HandleControlMessage(CommunityControlMessageDto message);

        protected abstract void HandleActorMessage(CommunityActorsMessageDto message);

        #endregion Public_Abstract_Methods

        #region Public_Methods

        /// <summary>
        /// Only connects; handlers, subscriptions and heartbeats are set up later from broker
        /// events. For community "lab" the client id is community-actor.lab.&lt;uuid&gt;.
        /// </summary>
        public void Start()
        {
            _mqttClient.Connect(
                String.Format("community-actor.{0}.{1}", Community, Uuid)
                );
        }

        /// <summary>
        /// Holding only stops sending and checking heartbeats; incoming messages are still handled.
        /// </summary>
        public void Hold()
        {
            StopPeriodicHeartbeats();
            NotifyCommunityEvent(TCommunityEventType.ACTOR_HOLDED);
        }

        public void Resume()
        {
            StartPeriodicHeartbeats();
            NotifyCommunityEvent(TCommunityEventType.ACTOR_RESUMED);
        }

        /// <summary>
        /// Heartbeats are paused first so ticks stop publishing before the client disconnects; the
        /// Stopped hook runs last, after ACTOR_STOP is raised.
        /// </summary>
        public void Stop()
        {
            StopPeriodicHeartbeats();
            _mqttClient.Disconnect();
            NotifyCommunityEvent(TCommunityEventType.ACTOR_STOP);
            Stopped();
        }

        #endregion Public_Methods

        #region Protected_Methods

        /// <summary>
        /// The shorter overloads target the public key and leave the payload null.
        /// </summary>
        protected void NotifyCommunityEvent(TCommunityEventType type)
        {
            NotifyCommunityEvent(type, new[] { PUBLIC_UUID_KEY });
        }

        protected void NotifyCommunityEvent(TCommunityEventType type, String[] targets)
        {
            NotifyCommunityEvent(type, targets, null);
        }

        protected void NotifyCommunityEvent(TCommunityEventType type, String[] targets, object payload)
        {
            _communityEventSubject.OnNext(
                new CommunityEvent(
                    Uuid,
                    targets,
                    type,
                    payload
                )
            );
        }

        protected void NotifyCommunityException(Exception exception)
        {
            _communityExceptionSubject.OnNext(
                new CommunityException(
                    Uuid,
                    exception
                )
            );
        }

        protected virtual void Started() { }

        protected virtual void Stopped() { }

        protected void SayToControl(CommunityControlMessageType control)
        {
            SayToControl(control, new[] { PUBLIC_UUID_KEY });
        }

        /// <summary>
        /// One shared DTO is published to each uuid's control topic, with one ACTOR_SAY_CONTROL
        /// event per uuid; an empty array sends nothing. Heartbeats go out through here to the
        /// watcher list.
        /// </summary>
        protected void SayToControl(CommunityControlMessageType control, String[] uuids)
        {
            var dto = new CommunityControlMessageDto(Uuid, control);

            foreach (var uuid in uuids)
            {
                _mqttClient.Publish(
                    this.GetCommunityTopic(Topics.INTERNAL_BROADCAST_COMMUNITY_CONTROL_UUID, uuid),
                    dto
                );

                NotifyCommunityEvent(TCommunityEventType.ACTOR_SAY_CONTROL, new[] { uuid }, dto);
            }
        }

        protected void SayToActors(object payload)
        {
            SayToActors(payload, new[] { PUBLIC_UUID_KEY });
        }

        /// <summary>
        /// Same per-uuid publish and event as SayToControl, but on the actors topic and with no
        /// session set.
        /// </summary>
        protected void SayToActors(object payload, String[] uuids)
        {
            var dto = new CommunityActorsMessageDto(Uuid, payload);

            foreach (var uuid in uuids)
            {
                _mqttClient.Publish(
                    this.GetCommunityTopic(Topics.INTERNAL_BROADCAST_COMMUNITY_ACTORS_UUID, uuid),
                    dto
                );

                NotifyCommunityEvent(TCommunityEventType.ACTOR_SAY_ACTORS, new[] { uuid }, dto);
            }
        }

        /// <summary>
        /// A fresh Guid session makes the reply topics unique to this ask.
        /// </summary>
        protected Task<List<CommunityActorsMessageDto>> AskToActors(object payload, Int32 expectedReplies)
        {
            return AskToActors(payload, Guid.NewGuid().ToString(), expectedReplies);
        }

        protected Task<List<CommunityActorsMessageDto>> AskToActors(object payload, String session, Int32 expectedReplies)
        {
            return AskToActors(payload, session, expectedReplies, new[] { PUBLIC_UUID_KEY });
        }

        /// <summary>
        /// The reply subscription is made before the question is published so early replies are
        /// caught. The task completes with the list once expectedReplies matching messages arrive,
        /// or with the partial list when 5 s pass without a further reply; the timeout is then also
        /// reported on OnCommunityException. Example: expecting 3 and receiving 2 yields two items
        /// after the timeout. With expectedReplies 0, Take completes at once and the task holds an
        /// empty list before anything is sent.
        /// </summary>
        protected Task<List<CommunityActorsMessageDto>> AskToActors(object payload, String session, Int32 expectedReplies, String[] uuids)
        {
            // Replies for this session are accepted whether addressed to this actor's Uuid or to
            // the public key.
            String replyPublicTopic = this.GetCommunityTopicWithSession(Topics.INTERNAL_BROADCAST_COMMUNITY_ACTORS_UUID_REPLY, session, Uuid);
            String replyPrivateTopic = this.GetCommunityTopicWithSession(Topics.INTERNAL_BROADCAST_COMMUNITY_ACTORS_UUID_REPLY, session, CommunityActor.PUBLIC_UUID_KEY);

            TaskCompletionSource<List<CommunityActorsMessageDto>> promise =
                new TaskCompletionSource<List<CommunityActorsMessageDto>>();

            List<CommunityActorsMessageDto> replies = new List<CommunityActorsMessageDto>();

            _mqttClient.OnMessage
                       .Where(args => args.Topic == replyPublicTopic || args.Topic == replyPrivateTopic)
                       .Take(expectedReplies)
                       .Timeout(TIMING_ASK_TIMEOUT)
                       .Subscribe(onNext: (args) =>
                       {
                           replies.Add(args.MessageAs<CommunityActorsMessageDto>());
                       },
                       onError: (exception) =>
                       {
                           OnControlException(exception);
                           promise.SetResult(replies);
                       },
                       onCompleted: () => promise.SetResult(replies)
                       );

            foreach (var uuid in uuids)
            {
                // Unlike Say, the Session is set on the DTO so the receiver can tell a question
                // from a plain message and reply on that session.
                var dto = new CommunityActorsMessageDto(Uuid, payload) { Session = session };
                _mqttClient.Publish(
                    this.GetCommunityTopic(Topics.INTERNAL_BROADCAST_COMMUNITY_ACTORS_UUID_ASK, uuid),
                    dto
                );

                NotifyCommunityEvent(TCommunityEventType.ACTOR_ASK_ACTORS, new[] { uuid }, dto);
            }

            return promise.Task;
        }

        protected void ReplyToActors(object payload)
        {
            ReplyToActors(payload, Guid.NewGuid().ToString());
        }

        protected void ReplyToActors(object payload, String session)
        {
            ReplyToActors(payload, session, new[] { PUBLIC_UUID_KEY });
        }

        /// <summary>
        /// Each reply DTO leaves Session null; the session travels only in the topic, which is what
        /// AskToActors matches on.
        /// </summary>
        protected void ReplyToActors(object payload, String session, String[] uuids)
        {
            foreach (var uuid in uuids)
            {
                var dto = new CommunityActorsMessageDto(Uuid, payload);
                _mqttClient.Publish(
                    this.GetCommunityTopicWithSession(Topics.INTERNAL_BROADCAST_COMMUNITY_ACTORS_UUID_REPLY, session, uuid),
                    dto
                );

                NotifyCommunityEvent(TCommunityEventType.ACTOR_REPLY_ACTORS, new[] { uuid }, dto);
            }
        }

        protected String GetCommunityTopic(String topic)
        {
            return GetCommunityTopic(topic, PUBLIC_UUID_KEY, Community);
        }

        protected String GetCommunityTopic(String topic, String uuidFilter)
        {
            return GetCommunityTopic(topic, uuidFilter, Community);
        }

        /// <summary>
        /// Plain text substitution of the #[community] and #[uuid] placeholders; a template without
        /// them comes back unchanged. For example, community "lab" and uuid "all" turn
        /// #[community]/#[uuid] into lab/all.
        /// </summary>
        protected String GetCommunityTopic(String topic, String uuidFilter, String communityFilter)
        {
            var result = topic;
            result = result.Replace("#[community]", communityFilter);
            result = result.Replace("#[uuid]", uuidFilter);
            return result;
        }

        protected String GetCommunityTopicWithSession(String topic, String session)
        {
            return GetCommunityTopicWithSession(topic, session, PUBLIC_UUID_KEY, Community);
        }

        protected String GetCommunityTopicWithSession(String topic, String session, String uuidFilter)
        {
            return GetCommunityTopicWithSession(topic, session, uuidFilter, Community);
        }

        /// <summary>
        /// Community and uuid are filled first, then #[session]. SubscribeToTopics passes "+", the
        /// MQTT single-level wildcard, here to match every session.
        /// </summary>
        protected String GetCommunityTopicWithSession(String topic, String session, String uuidFilter, String communityFilter)
        {
            var result = GetCommunityTopic(topic, uuidFilter, communityFilter);
            result = result.Replace("#[session]", session);
            return result;
        }


        #endregion Protected_Methods

        #region Private_Methods

        /// <summary>
        /// Heartbeats can only run after an Initialize event, because the timer is created only in
        /// that branch; Connect just sets the flag.
        /// </summary>
        private void SubscribeToBrokerEvents()
        {
            _mqttClient.OnBrokerEvent.Subscribe(brokerEvent =>
            {
                switch (brokerEvent)
                {
                    case BrokerConnectionEvent.Initialize:

                        // Matching is by substring against the control topic filled with the
                        // public key, so every topic containing that text is parsed as a control
                        // DTO.
                        _mqttClient.OnMessage
                               .Where(args =>
                                   args.Topic.Contains(this.GetCommunityTopic(Topics.INTERNAL_BROADCAST_COMMUNITY_CONTROL))
                               )
                               .Subscribe(
                                   onNext: (args) =>
                                   {
                                       this.OnControlMessage(args.MessageAs<CommunityControlMessageDto>());
                                   },
                                   onError: (exception) =>
                                   {
                                       this.OnControlException(exception);
                                   },
                                   onCompleted: () =>
                                   {
                                   });

                        // Actor messages use the same substring test, so asks and replies whose
                        // topics contain this text also reach HandleActorMessage.
                        _mqttClient.OnMessage
                               .Where(args =>
                                   args.Topic.Contains(this.GetCommunityTopic(Topics.INTERNAL_BROADCAST_COMMUNITY_ACTORS))
                               )
                               .Subscribe(
                                   onNext: (args) =>
                                   {
                                       this.OnActorMessage(args.MessageAs<CommunityActorsMessageDto>());
                                   },
                                   onError: (exception) =>
                                   {
                                       this.OnActorException(exception);
                                   },
                                   onCompleted: () =>
                                   {
                                   });

                        // The topic subscriptions come after the handlers are attached, so
                        // messages delivered for them already have a handler.
                        SubscribeToTopics();

                        // Creates the timer paused; the Connect case unpauses it.
                        InitHeartbeats();

                        break;

                    case BrokerConnectionEvent.Connect:
                        StartPeriodicHeartbeats();

                        NotifyCommunityEvent(TCommunityEventType.ACTOR_START);

                        Started();

                        break;

                    // Any loss of connection pauses heartbeats and raises ACTOR_ERROR. A later
                    // Connect resumes them and calls Started again.
                    case BrokerConnectionEvent.Close:
                    case BrokerConnectionEvent.Reconnect:
                    case BrokerConnectionEvent.Error:

                        StopPeriodicHeartbeats();

                        NotifyCommunityEvent(TCommunityEventType.ACTOR_ERROR);

                        break;
                }
            }
            );
        }

        /// <summary>
        /// Each kind of traffic is subscribed twice, once for the whole community and once for this
        /// actor's Uuid, all at QoS exactly-once.
        /// </summary>
        private void SubscribeToTopics()
        {
            _mqttClient.Subscribe(GetCommunityTopic(Topics.INTERNAL_BROADCAST_COMMUNITY_CONTROL_ALL), QoSLevel.ExactlyOnce);
            _mqttClient.Subscribe(GetCommunityTopic(Topics.INTERNAL_BROADCAST_COMMUNITY_CONTROL_UUID, Uuid), QoSLevel.ExactlyOnce);

            _mqttClient.Subscribe(GetCommunityTopic(Topics.INTERNAL_BROADCAST_COMMUNITY_ACTORS_ALL), QoSLevel.ExactlyOnce);
            _mqttClient.Subscribe(GetCommunityTopic(Topics.INTERNAL_BROADCAST_COMMUNITY_ACTORS_UUID, Uuid), QoSLevel.ExactlyOnce);

            _mqttClient.Subscribe(GetCommunityTopic(Topics.INTERNAL_BROADCAST_COMMUNITY_ACTORS_ALL_ASK), QoSLevel.ExactlyOnce);
            _mqttClient.Subscribe(GetCommunityTopic(Topics.INTERNAL_BROADCAST_COMMUNITY_ACTORS_UUID_ASK, Uuid), QoSLevel.ExactlyOnce);

            _mqttClient.Subscribe(GetCommunityTopicWithSession(Topics.INTERNAL_BROADCAST_COMMUNITY_ACTORS_ALL_REPLY, "+"), QoSLevel.ExactlyOnce);
            _mqttClient.Subscribe(GetCommunityTopicWithSession(Topics.INTERNAL_BROADCAST_COMMUNITY_ACTORS_UUID_REPLY, "+", Uuid), QoSLevel.ExactlyOnce);
        }

        private void InitHeartbeats()
        {
            _heartbeatsRunning = false;
            // Fires at once and then every 20 s; the Where drops ticks while paused instead of
            // stopping the timer.
            _heartbeartsTimer = Observable.Timer(TimeSpan.Zero, TIMING_HEARTBEAT_DELAY).Where(x => _heartbeatsRunning);

            _heartbeartsTimer.Subscribe(onNext: (v) =>
            {
                // Watched peers are checked before this actor's own heartbeat is sent.
                this.CheckWhatchedHeartbeatsHealth();
                this.SayControlHearbeat();
            });
        }

        private void StartPeriodicHeartbeats()
        {
            _heartbeatsRunning = true;
        }

        private void StopPeriodicHeartbeats()
        {
            _heartbeatsRunning = false;
        }

        /// <summary>
        /// Compares each watched uuid's last heartbeat with the current time minus 60 s. Events
        /// fire only on a change: DIED once when that time falls before the deadline, RESURRECTED
        /// once when a dead uuid is heard from again. Example: last heard at t=0 and checked at
        /// t=65 s, the deadline is t=5 s, so it is dead; checked at t=50 s it is still alive.
        /// </summary>
        private void CheckWhatchedHeartbeatsHealth()
        {
            var now = DateTime.Now;
            var deadline = now.Subtract(TimeSpan.FromTicks(TIMING_HEARTBEAT_DELAY.Ticks * TIMING_HEARTBEAT_COUNT_BEFORE_DEATH));

            foreach (var uuid in GetWatchedHeartbeats())
            {
                if (!_watchedHeartbeats.ContainsKey(uuid))
                {
                    // A uuid seen for the first time counts as alive now, which gives it a full 60
                    // s before it can be declared dead.
                    _watchedHeartbeats.Add(uuid, new WatchedHeartbeat());
                }

                // From here on, now holds the uuid's last heartbeat time rather than the current
                // time.
                now = _watchedHeartbeats[uuid].Alive;

                if (now.CompareTo(deadline) < 0)
                {
                    if (!_watchedHeartbeats[uuid].Dead)
                    {
                        _watchedHeartbeats[uuid].Dead = true;

                        this.NotifyCommunityEvent(TCommunityEventType.ACTOR_HEARTBEAT_DIED, new[] { uuid });
                    }
                    else
                    {

                    }
                }
                else
                {
                    if (_watchedHeartbeats[uuid].Dead)
                    {
                        _watchedHeartbeats[uuid].Dead = false;

                        this.NotifyCommunityEvent(TCommunityEventType.ACTOR_HEARTBEAT_RESURRECTED, new[] { uuid });
                    }
                    else
                    {

                    }
                }
            }
        }

        private void SayControlHearbeat()
        {
            SayToControl(CommunityControlMessageType.Heartbeat, GetHeartbeatsWatchers());
        }

        /// <summary>
        /// Only senders already in the watched table get their time refreshed, so heartbeats from
        /// uuids that GetWatchedHeartbeats has not returned do not count toward liveness. Every
        /// control message still reaches HandleControlMessage.
        /// </summary>
        private void OnControlMessage(CommunityControlMessageDto message)
        {
            switch (message.Control)
            {
                case CommunityControlMessageType.Heartbeat:
                    if (_watchedHeartbeats.ContainsKey(message.Sender))
                    {
                        _watchedHeartbeats[message.Sender].Alive = DateTime.Now;
                    }

                    break;

                default:

                    break;
            }

            this.HandleControlMessage(message);
        }

        private void OnControlException(Exception exception)
        {
            this.NotifyCommunityException(exception);
        }

        private void OnActorMessage(CommunityActorsMessageDto message)
        {
            this.HandleActorMessage(message);
        }

        private void OnActorException(Exception exception)
        {
            this.NotifyCommunityException(exception);
        }

        #endregion Private_Methods

        #region WatchedHeartbeat

        /// <summary>
        /// Alive is the time of the last heartbeat seen, and Dead keeps the last reported state so
        /// that events fire only on a change.
        /// </summary>
        class WatchedHeartbeat
        {
            public DateTime Alive { get; set; }
            public Boolean Dead { get; set; }

            public WatchedHeartbeat()
            {
                Alive = DateTime.Now;
                Dead = false;
            }
        }

        #endregion WatchedHeartbeat
    }
}
