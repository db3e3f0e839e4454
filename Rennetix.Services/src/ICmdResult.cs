/*
 * Reports a command outcome: the returned CValue, a success flag, an error code and error text,
 * and the service and device names.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Result of a command
    /// </summary>
    public interface ICmdResult
    {
        CValue Value { get; }

        string ErrorInfo { get; }

        bool Success { get; }

        int ErrorCode { get; }

        string ServiceName { get; }

        string DeviceName { get; }
    }
}
