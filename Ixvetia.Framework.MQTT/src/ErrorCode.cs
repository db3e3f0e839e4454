namespace Ixvetia.Framework.MQTT
{
    /// <summary>
    /// Constants are compiled into callers, so changing a value needs those callers rebuilt.
    /// </summary>
    public class ErrorCode
    {
        /// <summary>
        /// Error for non managing message.  
        /// </summary>
        public const string NotImplemented = "ENOTIMPL";

        /// <summary>
        /// Error to communicate with an external modules
        /// </summary>
        public const string DefaultCommunication = "ECOM";

        /// <summary>
        /// Error for an invalid parameter
        /// </summary>
        public const string InvalidParameter = "EPARAM";
    }
}
