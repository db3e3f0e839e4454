/*
 * Public lifecycle of a community actor: start and stop the connection, hold or resume heartbeats,
 * and observe events and exceptions.
 */
namespace Ixvetia.Framework.Communities
{
    using Ixvetia.Framework.Communities.Events;
    using System;

    public interface ICommunityActor
    {
        IObservable<ICommunityEvent> OnCommunityEvent { get; }
        IObservable<ICommunityException> OnCommunityException { get; }

        void Start();

        void Hold();

        void Resume();

        void Stop();
    }
}
