namespace Ixvetia.EnergyServer.ClientCommunication
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Net;
    using Akka.Actor;
    using log4net;
    using Ixvetia.EnergyServer.Infrastructure;

    /// <summary>
    /// Class common for client communication
    /// </summary>
    public abstract class ClientCommunication
    {
        private static ILog _logger = LogManager.GetLogger(typeof(ClientCommunication));
        private string _message = "Unable to create the request";
        internal ActorSelection _remoteActorRef;

        /// <summary>
        /// Gets the Logger property
        /// </summary>
        public ILog Logger
        {
            // Each subclass supplies this logger. The static _logger is used only by
            // DisposeStream.
            get { return this.GetLogger(); }
        }

        /// <summary>
        /// Gets or sets the Message property 
        /// </summary>
        public string Message
        {
            get
            {
                return _message;
            }

            set
            {
                _message = value;
            }
        }

        /// <summary>
        /// Log the transfert bytes percentage
        /// </summary>
        private void LogPercentage(int length, int lengthRead, ref int previousPercentage, ref int percentage)
        {
            // Rounded to whole percent, e.g. 131072 of 524288 bytes gives 25. Only a change in
            // that value is logged, so at most about one line per percent.
            percentage = (int)Math.Round((double)lengthRead / length * 100);

            if (previousPercentage != percentage)
            {
                this.Logger.DebugFormat("Percentage of file read : {0}%", percentage);
                previousPercentage = percentage;
            }
        }

        /// <summary>
        /// Send the error message to main actor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal void SendMessage(bool state, RemoteServerType serverType, string serverName, EventReason reasonType, string reasonDetail, RemoteServerCommand action, string filename = null)
        {
            // With no actor selection set, the event is dropped without notice.
            if (_remoteActorRef != null)
            {
                // A null sender means the receiver gets no reply address. The timestamp is local
                // time.
                _remoteActorRef.Tell(new RemoteServerEventMessage(DateTime.Now, state, serverType, serverName, reasonType, reasonDetail, action, filename), null);
            }
        }

        /// <summary>
        /// Method which allows to send file to remote server
        /// </summary>
        protected bool FileTransfer(Stream requestStream, FileStream sourceStream)
        {
            // Indicates if the send is succeeded
            bool resultIsSuccess = false;

            // The buffer is set to 256KB
            int chunksSize = 1024 * 256;

            // Define the number of bytes stream
            int byteTotaltransferred = 0;
            int bytesRead = 0;

            // Define local part to calculate and log the percentage of file read
            int previousPercentage = 0;
            int percentage = 0;
            int length = (int)sourceStream.Length;

            // Compute a buffer corresponding to the size of chunks
            byte[] sendChunk = new byte[chunksSize];

            // Transfer the file
            try
            {
                // Read returns 0 only at end of stream. A short read just means a smaller chunk,
                // not the end.
                while ((bytesRead = sourceStream.Read(sendChunk, 0, sendChunk.Length)) != 0)
                {
                    // Only bytesRead bytes are written, so a short last chunk never sends leftover
                    // bytes from the previous read.
                    requestStream.Write(sendChunk, 0, bytesRead);

                    // Calculate the number of bytes transferred
                    byteTotaltransferred += bytesRead;

                    // Calculate and log the percentage of file read
                    this.LogPercentage(length, byteTotaltransferred, ref previousPercentage, ref percentage);
                }

                this.Logger.Debug("End file transfert");

                // Flush the stream to available next transfert fo next file
                requestStream.Flush();

                this.Logger.Debug("Flush ok");

                // Indicates if the send is succeeded
                resultIsSuccess = true;
            }
            catch (WebException ex)
            {
                // A WebException is only logged at Debug level and the method returns false. Any
                // other exception is rethrown as a plain Exception carrying only the original
                // message.
                this.Logger.Debug(string.Format("An error occured : {0}", ex.Message));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            // Indicates if the send is succeeded
            return resultIsSuccess;
        }

        /// <summary>
        /// Log method for exceptions
        /// </summary>
        protected virtual void Log(WebRequest request, Exception ex, System.Diagnostics.Stopwatch watch = null, Action<string, Exception> logFunction = null)
        {
            if (watch != null)
            {
                // This overwrites Message, so each call with a watch appends another elapsed-time
                // suffix.
                this.Message = string.Format("{0}::Elapsed={1}", Message, watch.Elapsed);
            }

            if (logFunction == null)
            {
                this.Logger.Error(this.Message, ex);
            }
            else
            {
                logFunction(Message, ex);
            }
        }

        /// <summary>
        /// Method which dispose the stream opened during the request
        /// </summary>
        protected void DisposeStream(Stream stream, string streamName)
        {
            try
            {
                // Any failure here, including a null stream, is only logged at Debug level and
                // never reaches the caller.
                stream.Dispose();
                _logger.DebugFormat("{0} Dispose OK", streamName);
            }
            catch (Exception ex)
            {
                _logger.DebugFormat("An error occured : {0}", ex.Message);
            }
        }

        protected abstract ILog GetLogger();
    }
}
