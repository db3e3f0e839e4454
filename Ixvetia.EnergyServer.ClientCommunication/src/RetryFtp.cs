/*
 * Runs an operation and retries it after transient network failures, waiting one second longer
 * before each new try. Exceptions other than a WebException with status ConnectionClosed, Timeout,
 * RequestCanceled or ConnectFailure are rethrown at once. With retryCount 2 there are at most
 * three calls, with pauses of 1 s and then 2 s; a third transient failure is rethrown.
 */
namespace Ixvetia.EnergyServer.ClientCommunication
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using log4net;

    internal static class RetryFtp
    {
        private static ILog _logger = LogManager.GetLogger(typeof(ClientFTP));

        public static T Retry<T>(int retryCount, Func<T> operation)
        {
            T result = default(T);

            int count = 0;
            for(;;)
            {
                try
                {
                    result = operation();
                }
                catch(Exception ex)
                {
                    _logger.Error("Retry={0}", ex);
                    if(++count > retryCount || !IsTransient(ex))
                    {
                        // A bare throw keeps the original stack trace of the failed operation.
                        throw;
                    }
                    else
                    {
                        Thread.Sleep(count * 1000);
                        continue;
                    }
                }
                break;
            }
            return result;
        }

        private static bool IsTransient(Exception ex)
        {
            WebException webExc = ex as WebException;
            if(webExc != null)
            {
                return new WebExceptionStatus[]
                {
                    WebExceptionStatus.ConnectionClosed,
                    WebExceptionStatus.Timeout,
                    WebExceptionStatus.RequestCanceled,
                    WebExceptionStatus.ConnectFailure
                }.Contains(webExc.Status);
            }
            return false;
        }
    }    
}
