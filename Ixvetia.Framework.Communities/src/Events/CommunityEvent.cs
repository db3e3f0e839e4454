/*
 * Immutable records pushed on an actor's local observables. CommunityEvent carries the source
 * Uuid, the target uuids, the kind and an optional payload; CommunityException pairs the source
 * Uuid with the caught exception. The shorter constructors leave Payload or Exception null.
 */
namespace Ixvetia.Framework.Communities.Events
{
    using System;

    public class CommunityEvent : ICommunityEvent
    {
        public string Source { get; }
        public string[] Targets { get; }
        public TCommunityEventType Event { get; }
        public object Payload { get; }

        public CommunityEvent(string source, string[] targets, TCommunityEventType type, object payload) : this(source, targets, type)
        {
            Payload = payload;
        }

        public CommunityEvent(string source, string[] targets, TCommunityEventType type)
        {
            Source = source;
            Targets = targets;
            Event = type;
        }
    }

    public class CommunityException : ICommunityException
    {
        public string Source { get; }
        public object Exception { get; }

        public CommunityException(string source, object exception) : this(source)
        {
            Exception = exception;
        }

        public CommunityException(string source)
        {
            Source = source;
        }
    }
}
