/*
 * Singleton that moves files from a local outgoing directory to an FTP server and fetches single
 * files into an incoming directory, each time through a short-lived ClientFTP session. Initialize
 * must run first: it stores the connection settings, creates the remote directory and starts a
 * timer that calls PutFiles after 5 seconds and then every minute. Each upload pass lists outgoing
 * files oldest first, groups them by their immediate parent folder name, makes sure a matching
 * remote folder exists and uploads each group into it. Monitor.TryEnter on the instance stops
 * timer ticks and direct calls from running two passes at once.
 */
namespace Ixvetia.EnergyServer.ClientCommunication
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.IO;
    using Ixvetia.EnergyServer.Infrastructure.Resource;
    using Ixvetia.EnergyServer.Framework;
    using Ixvetia.Framework.Extension;
    using log4net;
    using Ixvetia.EnergyServer.Infrastructure;
    using Akka.Actor;

    internal class FTPRemoteServerClient : IRemoteServerClient, IDisposable
    {
        private static ILog _logger = LogManager.GetLogger(typeof(FTPRemoteServerClient));
        
        /// <summary>
        /// Last directory handed to ftp.CreateDirectory by CreateRemoteDirectory. It is also the
        /// parent used in CreateRemoteFileDirectory's fallback, and it stays empty until a login
        /// succeeds.
        /// </summary>
        private string _remoteDirectory = string.Empty;
        /// <summary>
        /// Value from Initialize, used as the remote directory of every ClientFTP session.
        /// </summary>
        private string _configuredRemoteDirectory = string.Empty;
        /// <summary>
        /// Created eagerly, so the constructor reads EnergyServerActorSystem.Instance the first
        /// time this type is used.
        /// </summary>
        private static FTPRemoteServerClient _instance = new FTPRemoteServerClient();
        

        private string _outgoingDirectory;
        private string _server;
        private int _port;
        private string _userName;
        private string _password;
        private bool _secure;
        private bool _usePassive;
        /// <summary>
        /// Created once by CreateSite and disposed by Stop; later Initialize calls reuse a running
        /// timer.
        /// </summary>
        private Timer _timer;
        private ActorSelection _remoteActorRef;
        private string _incomingDirectory;

        public static FTPRemoteServerClient Instance
        {
            get
            {
                return _instance;
            }
            
        }

        private FTPRemoteServerClient()
        {
            this._remoteActorRef = EnergyServerActorSystem.Instance.ESActorSystem.ActorSelection(EnergyServerActorSystem.EventCommunicationCollectorPath);
        }


        /// <summary>
        /// Runs one upload pass if the instance lock is obtained within 100 ms; otherwise it
        /// returns at once and the files wait for a later tick. The finally block releases the lock
        /// even when the pass throws.
        /// </summary>
        public void PutFiles(IList<string> files = null)
        {               
            if(Monitor.TryEnter(this, 100))            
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

        /// <summary>
        /// Downloads one file, relative to the configured remote directory, into the incoming
        /// directory and keeps its directory part: "reports/a.csv" is written into
        /// incoming\reports. Returns ClientFTP.GetFile's result, or an empty string for empty input
        /// or a failed login.
        /// </summary>
        public string GetFile(string remoteFile)
        {
            string result = string.Empty;

            if(!remoteFile.IsNullOrEmpty())
            {                                    
                using(ClientFTP ftp = new ClientFTP(this._server, this._port, this._configuredRemoteDirectory, this._userName, this._password, this._secure, this._usePassive, this._remoteActorRef))
                {                    
                    if(ftp.Login())
                    {                        
                        string dirTo = Path.Combine(this._incomingDirectory, Path.GetDirectoryName(remoteFile));
                        // Directory.CreateDirectory also creates missing parent folders and does
                        // nothing if the folder already exists.
                        Directory.CreateDirectory(dirTo);                        
						result = ftp.GetFile(remoteFile, dirTo);
                    }
                    else
                    {
                        EnergyServerLogger.Instance.Error(LogSubjects.FtpFileGet, "Unable to download the files, the server is not connected.", _logger);
                        ftp.SendMessage(true, RemoteServerType.Ftp, this._server, EventReason.Upload, 
                                    string.Format(Strings.ErrorRemoteServerLogin, this._server, this._userName), RemoteServerCommand.Get, Path.GetFileName(remoteFile));
                    }
                }
            }

            return result;
        }
        public void Initialize(string incomingDirectory, string outgoingDirectory, string remoteDirectory, string server, int port, string userName, string password, bool secure, bool usePassive)  
        { 
            // The password is left out of this log line.
            _logger.InfoFormat("Initialize FTP::IncomingDirectory={0}::OutgoingDirectory={1}::Server={2}::Port={3}::RemoteDirectory={4}::UserName={5}::Secure={6}", incomingDirectory, outgoingDirectory, server, port, remoteDirectory, userName, secure);

            this._incomingDirectory = incomingDirectory;
            this._outgoingDirectory = outgoingDirectory;
            this._server = server;
            this._port = port;            
            this._userName = userName;
            this._password = password;
            this._secure = secure;
            this._usePassive = usePassive;
            // Runs last because it opens an FTP session with the values stored above.
            this.CreateSite(remoteDirectory);           
        }
        
        internal void Stop()
        {
            // Disposing the timer stops further ticks; a pass already running is not interrupted.
            // A later Initialize creates a new timer because the field is reset to null.
            if (this._timer != null)
            {
                this._timer.Dispose();
                this._timer = null;
            }
        }
        /// <summary>
        /// Creates the remote directory once, on the first login after it was configured.
        /// </summary>
        private void CreateRemoteDirectory(ClientFTP ftp, string remoteDirectory)
        {
            // Recording the value before the call means a changed configuration causes one new
            // creation attempt, and a failed attempt is not repeated for the same directory.
            if(this._remoteDirectory != remoteDirectory)
            {
                this._remoteDirectory = remoteDirectory;
                ftp.CreateDirectory(remoteDirectory);
            }
        }

        private void CreateSite(string remoteDirectory)
        {
            EnergyServerLogger.Instance.Info(LogSubjects.FtpDirCreate, string.Format("Remote FTP directory '{0}'.", remoteDirectory), _logger); 
            this._configuredRemoteDirectory = remoteDirectory;

            using(ClientFTP ftp = new ClientFTP(this._server, this._port, remoteDirectory, this._userName, this._password, this._secure, this._usePassive, _remoteActorRef))
            {                       
                // If this login fails, the directory is created at the next successful login in
                // ExecuteTransfertFiles, which also calls CreateRemoteDirectory.
                if(ftp.Login())
                {
                    CreateRemoteDirectory(ftp, remoteDirectory);
                }
            }
            
            if(this._timer == null)
            {
                this._timer = new Timer(OnTimerElasped);
                // Timer callbacks run on thread-pool threads and can overlap a slow pass, which is
                // why PutFiles uses TryEnter.
                this._timer.Change(TimeSpan.FromSeconds(5), TimeSpan.FromMinutes(1));                
            }
        }
       
        private void ExecuteTransfertFiles()
        {           
            // The query is lazy, so each use below reads the directory again.
            IEnumerable<string> files = Helper.EnumerateFiles(this._outgoingDirectory);            

            if(files.Any())
            {
                using(ClientFTP ftp = new ClientFTP(this._server, this._port, this._configuredRemoteDirectory, this._userName, this._password, this._secure, this._usePassive, this._remoteActorRef))                                                     
                {
                    if(ftp.Login())                                       
                    {
                        CreateRemoteDirectory(ftp, this._configuredRemoteDirectory);
                        // The key is the last segment of the file's directory:
                        // "C:\out\daily\a.csv" gives "daily". Files in out\x\daily and out\y\daily
                        // fall into the same group. GroupBy keeps the creation-time order inside
                        // each group.
                        IEnumerable<IGrouping<string, string>> filesByDir = files.GroupBy(file => Path.GetDirectoryName(file).Split('\\', '/').LastOrDefault());

                        foreach(IGrouping<string, string> folderFiles in filesByDir)
                        {
                            // A group whose remote folder cannot be created or found is skipped
                            // and its files stay in the outgoing directory.
                            bool dirExists = CreateRemoteFileDirectory(ftp, folderFiles.Key);
                            if(dirExists)                            
                            {
                                folderFiles.DoWhile((fileToTransfer) => ftp.PutFile(fileToTransfer, folderFiles.Key));
                            }                                
                        }
                    }
                    else
                    {
                        EnergyServerLogger.Instance.Error(LogSubjects.FtpFilePut, "Unable to upload the files, the server is not connected.", _logger);
                        // When the login fails, each pending file gets its own error message and
                        // stays on disk for the next pass.
                        foreach (string file in files)
                        {
                            ftp.SendMessage(true, RemoteServerType.Ftp, this._server, EventReason.Download, 
                                            string.Format("Unable to connect to the Server '{0}' ", this._server), RemoteServerCommand.Put, Path.GetFileName(file));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries the bare folder name first and, if that fails, the name under the remote
        /// directory; for example "daily", then "in" joined with "daily". Returns true when either
        /// call returns true.
        /// </summary>
        private bool CreateRemoteFileDirectory(ClientFTP ftp, string fileFolder)
        {
            // Folder exists ?
            bool result = ftp.CreateDirectory(fileFolder);
            
            // Other folder with same complete path exists ?
            if(!result)
            {
                string fileFolderPath = RemotePath.Combine(this._remoteDirectory,  fileFolder);
                result = ftp.CreateDirectory(fileFolderPath);
            }
            return result;
        }

        private Dictionary<string, List<string>> GetFilesSortByDestinationFolder(IEnumerable<string> files)
        {
            Dictionary<string, List<string>> filesBydestinationFolder = new Dictionary<string, List<string>>();

            foreach(string file in files)
            {
                string destinationFolder = Path.GetDirectoryName(file).Split('\\', '/').LastOrDefault();

                if(!filesBydestinationFolder.ContainsKey(destinationFolder))
                {
                    filesBydestinationFolder.Add(destinationFolder, new List<string>{file});
                }
                else
                {
                    filesBydestinationFolder[destinationFolder].Add(file);
                }
            }

            return filesBydestinationFolder;
        }

        /// <summary>
        /// Runs on a thread-pool thread for each timer tick.
        /// </summary>
        private void OnTimerElasped(object state)
        {
            this.PutFiles();
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Only stops the timer; no FTP session is held between calls.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(disposing)
            {
                Stop();
            }
        }
    }
}
