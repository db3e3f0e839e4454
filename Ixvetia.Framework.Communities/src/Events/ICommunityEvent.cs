/*
 * Read-only views of the local event and exception records that observers of an actor receive.
 */
namespace Ixvetia.Framework.Communities.Events
{
    public interface ICommunityEvent
    {
        string Source { get; }
        string[] Targets { get; }
        TCommunityEventType Event { get; }
        object Payload { get; }
    }

    public interface ICommunityException
    {
        string Source { get; }
        object Exception { get; }
    }
}
