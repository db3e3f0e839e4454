/*
 * Control kinds: Heartbeat, Discover and Join are handled on receipt, and Introduce is sent.
 */
namespace Ixvetia.Framework.Communities.Mqtt
{
    public enum CommunityControlMessageType
    {
        Discover,
        Introduce,
        Join,
        Heartbeat
    }
}
