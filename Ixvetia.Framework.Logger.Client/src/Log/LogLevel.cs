/*
 * Lower values are more severe; LoggerClient publishes levels up to the announced maximum.
 */
namespace Ixvetia.Framework.Logger.Client.Log
{
    public enum LogLevel
    {
        None = 0,
        Fatal = 1,
        Error = 2,
        Warn = 3,
        Info = 4, 
        Debug = 5,
        All = 6
    }
}
