/*
 * Actor role that serves operators. It learns operators from Join control messages, answers
 * Discover with an Introduce to the asker, and broadcasts an Introduce each time it connects. Its
 * heartbeats go to every known operator, while by default it watches no heartbeats itself. Actor
 * messages from unknown senders are dropped; the rest are split into questions, which carry a
 * session, and plain messages for the subclass. Operator liveness flags follow the died and
 * resurrected events on its own event stream.
 */
using Ixvetia.Framework.Communities.Events;
using Ixvetia.Framework.Communities.Mqtt;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Framework.Extension;

namespace Ixvetia.Framework.Communities
{
    public abstract class CommunityMember : CommunityActor, ICommunityMember
    {
        #region Private_Fields

        /// <summary>
        /// Known operators by uuid; only Join adds entries, and nothing here removes them.
        /// </summary>
        private Dictionary<String, Operator> _operators =
            new Dictionary<String, Operator>();

        #endregion Private_Fields

        #region Public_Constructors

        public CommunityMember(String community) : base(community)
        {
            // The subscription is made in the constructor, so liveness events from the first timer
            // tick onward update operators.
            this.WatchOperatorsHeartbeats();
        }

        #endregion Public_Constructors

        #region Protected_Methods

        protected override void Started()
        {
            this.SayControlIntroduce();

            base.Started();
        }

        /// <summary>
        /// This returns an empty list, so the base check raises no died or resurrected events
        /// unless a subclass overrides it.
        /// </summary>
        protected override String[] GetWatchedHeartbeats()
        {
            return new string[0];
        }

        protected override String[] GetHeartbeatsWatchers()
        {
            return _operators.Keys.ToArray();
        }

        protected Boolean IsOperatorKnown(String uuid)
        {
            return _operators.ContainsKey(uuid);
        }

        protected Boolean IsOperatorAlive(String uuid)
        {
            return IsOperatorKnown(uuid) && _operators[uuid].Alive;
        }

        protected override void HandleActorMessage(CommunityActorsMessageDto message)
        {
            if (!this.IsOperatorKnown(message.Sender))
                return;

            // A non-null Session marks a question that expects a reply on that session.
            if (message.Session != null)
            {
                HandleOperatorQuestion(message, message.Session);
            }
            else
            {
                HandleOperatorMessage(message);
            }
        }

        protected override void HandleControlMessage(CommunityControlMessageDto message)
        {
            switch (message.Control)
            {
                case CommunityControlMessageType.Discover:
                    SayControlIntroduce(new[] { message.Sender });
                    break;

                case CommunityControlMessageType.Join:
                    // A repeated Join replaces the entry, which resets Joined to now and Alive to
                    // true.
                    this._operators[message.Sender] = new Operator();
                    break;
            }
        }

        protected abstract void HandleOperatorMessage(CommunityActorsMessageDto message);
        protected abstract void HandleOperatorQuestion(CommunityActorsMessageDto question, String session);

        #endregion Protected_Methods

        #region Private_Methods

        private void SayControlIntroduce()
        {
            SayControlIntroduce(new[] { CommunityActor.PUBLIC_UUID_KEY });
        }

        private void SayControlIntroduce(String[] uuids)
        {
            SayToControl(CommunityControlMessageType.Introduce, uuids);
        }

        /// <summary>
        /// Marks the targeted known operators dead, or alive again; targets that are not operators
        /// are skipped.
        /// </summary>
        private void WatchOperatorsHeartbeats()
        {
            this.OnCommunityEvent.Subscribe(onNext: (evt) =>
            {
                switch (evt.Event)
                {
                    case TCommunityEventType.ACTOR_HEARTBEAT_DIED:
                        evt.Targets
                           .Where(uuid => this.IsOperatorKnown(uuid))
                           .ToList()
                           .ForEach(uuid => this._operators[uuid].Alive = false);

                        break;

                    case TCommunityEventType.ACTOR_HEARTBEAT_RESURRECTED:
                        evt.Targets
                           .Where(uuid => this.IsOperatorKnown(uuid))
                           .ToList()
                           .ForEach(uuid => this._operators[uuid].Alive = true);

                        break;

                    default:
                        break;
                }
            });
        }

        #endregion Private_Methods

        #region Operator

        class Operator
        {
            public DateTime Joined { get; set; }
            public Boolean Alive { get; set; }

            public Operator() : this(DateTime.Now, true) { }

            public Operator(DateTime joined, Boolean alive)
            {
                Joined = joined;
                Alive = alive;
            }
        }

        #endregion Operator
    }
}
