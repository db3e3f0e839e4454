/*
 * Named quality codes with fixed numeric values: one Good, the others Bad variants.
 */
namespace Ixvetia.RemoteReading.MQTT.Message
{
    public enum OPC_QUALITY
    {
        BadNonSpecific = 0,
        BadConfigurationError = 4,
        BadCommunicationFailure = 24,
        Good = 192
    }
}
