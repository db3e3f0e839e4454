/*
 * Kinds of local lifecycle, messaging and heartbeat-liveness events that an actor raises on its
 * event stream.
 */
namespace Ixvetia.Framework.Communities.Events
{
    public enum TCommunityEventType
    {
        ACTOR_START,
        ACTOR_STOP,
        ACTOR_ERROR,
        ACTOR_HOLDED,
        ACTOR_RESUMED,
        ACTOR_SAY_CONTROL,
        ACTOR_SAY_ACTORS,
        ACTOR_ASK_ACTORS,
        ACTOR_REPLY_ACTORS,
        ACTOR_HEARTBEAT_DIED,
        ACTOR_HEARTBEAT_RESURRECTED
    }
}
