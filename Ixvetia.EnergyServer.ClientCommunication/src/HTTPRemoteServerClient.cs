/*
 * Keeps one shared HTTP client configuration and uploads the contents of the local outgoing
 * directory to the remote server, both on demand and every five minutes once initialized. It also
 * downloads single files into the incoming directory. Initialize stores the connection settings,
 * then CreateSite tries one login and starts the timer. Each transfer builds a fresh ClientHTTP
 * from those fields and disposes it afterwards. Timer ticks and direct PutFiles calls share a lock
 * on the instance, so uploads do not overlap. Stop, which Dispose also calls, ends the schedule
 * until the next Initialize.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Linq;

using log4net;
using Ixvetia.EnergyServer.Infrastructure;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Ixvetia.Framework.Extension;
using Ixvetia.EnergyServer.Framework;
using Akka.Actor;

namespace Ixvetia.EnergyServer.ClientCommunication
{
    internal class HTTPRemoteServerClient : IRemoteServerClient, IDisposable
    {        
        #region Variables static

        private static log4net.ILog _logger = LogManager.GetLogger(typeof(FTPRemoteServerClient));
        /// <summary>
        /// Created eagerly when the type is first used, so the constructor's actor system lookup
        /// runs at that moment.
        /// </summary>
        private static HTTPRemoteServerClient _instance = new HTTPRemoteServerClient();
        private string _server;
        private int _port;
        private string _userName;
        private string _password;
        private string _authentificationPolicy;
        private string _outgoingDirectory;
        private string _incomingDirectory;
        /// <summary>
        /// Null until CreateSite runs and again after Stop; CreateSite creates a timer only while
        /// this is null.
        /// </summary>
        private System.Threading.Timer _timer;
        private string _remoteDirectory;
        private bool _secure;
        /// <summary>
        /// Resolved once in the constructor and passed to every ClientHTTP this class builds.
        /// </summary>
        private ActorSelection _remoteActorRef;

        #endregion

        #region Properties

        public static HTTPRemoteServerClient Instance
        {
            get { return _instance; }
        }

        #endregion

        #region Constructor

        private HTTPRemoteServerClient()
        {
            _remoteActorRef = EnergyServerActorSystem.Instance.ESActorSystem.ActorSelection(EnergyServerActorSystem.EventCommunicationCollectorPath);
        }

        #endregion

        #region Public methods

        public void PutFiles(IList<string> files = null)
        {
            // Waits at most 500 ms for the lock that the timer callback also takes; if another
            // upload still holds it, this call returns without transferring anything.
            if (Monitor.TryEnter(this, 500))
            {
                try
                {
                    ExecuteTransfertFiles();
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        public string GetFile(string remoteFile)
        {
            string file = string.Empty;
            // A null or empty name skips the download and returns string.Empty.
            if (!remoteFile.IsNullOrEmpty())
            {
                using (ClientHTTP client = new ClientHTTP(_server, _port, _remoteDirectory, _userName, _password, _authentificationPolicy, UseCredentials(), _secure, _remoteActorRef))
                {
                    if (client.Login())
                    {
                        // Mirrors the remote file's folder locally: for remoteFile "DATA/a.csv"
                        // the file goes into the incoming directory's DATA subfolder, which is
                        // created if absent.
                        string pathToDownload = Path.Combine(_incomingDirectory, Path.GetDirectoryName(remoteFile));

                        Directory.CreateDirectory(pathToDownload);

                        file = client.GetFile(remoteFile, pathToDownload);
                    }
                    else
                    {
                        EnergyServerLogger.Instance.Error(LogSubjects.HttpFileGet, "Unable to download the files, the server is not connected.", _logger);
                        // On a failed login the method logs, reports a GetFileError event for the
                        // file name, and returns string.Empty.
                        client.SendMessage(true, RemoteServerType.Hypertext, _server, EventReason.GetFileError, string.Format(Infrastructure.Resource.Strings.ErrorRemoteServerLogin, _server, _userName), RemoteServerCommand.Transfert, Path.GetFileName(remoteFile));
                    }
                }
            }
            return file;
        }

        public void Initialize(string incomingDirectory, string outgoingDirectory, string remoteDirectory, string server, int port, string userName, string password, string authentificationPolicy, bool secure)
        {
            _logger.InfoFormat("Initialize HTTP::Directory={0}::Server={1}::Port={2}::RemoteDirectory={3}, UserName={4}", outgoingDirectory, server, port, remoteDirectory, userName);
            _incomingDirectory = incomingDirectory;
            _outgoingDirectory = outgoingDirectory;
            _server = server;
            _port = port;
            _userName = userName;
            _password = password;
            _authentificationPolicy = authentificationPolicy;
            _secure = secure;
            // Must run after the fields above are set, because CreateSite builds its ClientHTTP
            // from them.
            CreateSite(remoteDirectory);
        }

        internal void Stop()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        private void CreateSite(string remoteDirectory)
        {
            EnergyServerLogger.Instance.Info(LogSubjects.HttpDirCreate, string.Format("Remote HTTP directory '{0}'.", remoteDirectory), _logger);
            _remoteDirectory = remoteDirectory;
            using (ClientHTTP client = new ClientHTTP(_server, _port, remoteDirectory, _userName, _password, _authentificationPolicy, UseCredentials(), _secure, _remoteActorRef))
            {
                try
                {
                    // A false result or an exception here does not prevent the timer below from
                    // being started.
                    client.Login();
                }
                catch (Exception ex)
                {
                    EnergyServerLogger.Instance.Error(LogSubjects.HttpDirCreate, "Unable to create the HTTP site", ex, _logger);
                }
            }

            // Calling Initialize again keeps an existing timer and its phase; a new one starts
            // only after Stop.
            if (_timer == null)
            {
                _timer = new System.Threading.Timer(new TimerCallback(OnTimerElasped));
                // First upload one minute after creation, then one every five minutes.
                _timer.Change(TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(5));
            }
        }

        #endregion

        #region Private methods

        private void ExecuteTransfertFiles()
        {
            var filesToTransfer = Helper.EnumerateFiles(_outgoingDirectory);
            if (filesToTransfer.Any())
            {                
                using (ClientHTTP client = new ClientHTTP(_server, _port, _remoteDirectory, _userName, _password, _authentificationPolicy, UseCredentials(), _secure, _remoteActorRef))
                {
                    if (client.Login())
                    {
                        // Groups files by the name of their own folder, splitting on either slash:
                        // for a path ending in \Outgoing\LOG\a.csv the key is "LOG".
                        var filesByDirectory = filesToTransfer.GroupBy(file => Path.GetDirectoryName(file).Split('\\', '/').LastOrDefault());
                        foreach (var folderFiles in filesByDirectory)
                        {
                            // Files in groups whose folder is not found on the server are not
                            // touched here.
                            if (client.DirectoryExists(folderFiles.Key))
                            {
                                folderFiles.DoWhile(fileToTransfer => client.PutFile(fileToTransfer, folderFiles.Key));
                            }
                        }
                    }
                    else
                    {
                        EnergyServerLogger.Instance.Error(LogSubjects.HttpFilePut, "Unable to upload the files, the server is not connected.", _logger);

                        // One PutFileError event is sent for each pending file, so each failure is
                        // reported separately.
                        foreach (var file in filesToTransfer)
                        {
                            client.SendMessage(true, RemoteServerType.Hypertext, _server, EventReason.PutFileError, string.Format("Unable to connect to the Server '{0}' ", _server), RemoteServerCommand.TransfertError, Path.GetFileName(file));
                        }
                    }
                }
            }
        }

        private bool UseCredentials()
        {
            // True only when both user name and password are non-empty.
            return !_userName.IsNullOrEmpty() && !_password.IsNullOrEmpty();
        }

        /// <summary>
        /// Runs on a thread-pool thread and goes through PutFiles so it takes the same lock as
        /// external callers.
        /// </summary>
        private void OnTimerElasped(object state)
        {
            this.PutFiles(null);
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only stops the timer; each ClientHTTP is already disposed at the end of its own
        /// transfer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Stop();
            }
        }

        #endregion
    }
}
