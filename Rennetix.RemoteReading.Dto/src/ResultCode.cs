/*
 * Outcome codes for calls; None is zero, the default value.
 */
namespace Rennetix.RemoteReading.Dto
{
    public enum ResultCode
    {
        None,
        Success,
        ErrorUnknown,
        ErrorInvalidArgument,
        ErrorNotImplemented,
        ErrorBadRight,
        ErrorWcfCommunication
    }
}
