/*
 * Transfers files to and from an HTTP file server: it checks that the server answers, tests for a
 * folder, downloads a file into a local directory and uploads a local file with a chunked PUT.
 * Every URL starts from the base address fixed in the constructor, built from the SSL flag, host
 * and port, and is often joined with the configured remote directory. Each operation creates its
 * own web client or request and gives it either explicit credentials under the configured
 * authentication type or the process default credentials. Results are logged and reported through
 * SendMessage with an error flag, an event reason, the host and the command. Login, GetFile and
 * PutFile catch exceptions raised in their try blocks and return false or an empty string;
 * DirectoryExists only catches WebException.
 */
namespace Ixvetia.EnergyServer.ClientCommunication
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Diagnostics;
    using Ixvetia.EnergyServer.Framework;   
    using Ixvetia.Framework.Extension;
    using log4net;
    using Infrastructure;
    using Akka.Actor;

    public sealed class ClientHTTP : ClientCommunication, IClientHTTP, IDisposable
    {
        /// <summary>
        /// Shared by all instances and returned by GetLogger, so the base class logs under this
        /// type.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(typeof(ClientHTTP));

        private string _host;
        private string _remoteDirectory;
        private string _baseAddress = string.Empty;
        private string _username = string.Empty;
        private string _password = string.Empty;
        /// <summary>
        /// Authentication type string given to CredentialCache.Add with the base URI; it is read
        /// only when _useCredentials is true.
        /// </summary>
        private string _authentificationPolicy;
        /// <summary>
        /// Only guards Dispose against running twice.
        /// </summary>
        private bool _disposed = false;
        private bool _useCredentials = false;
        private bool _useSSL = false;

        /// <summary>
        /// The base address is computed once here and the port is not kept, so a different host or
        /// port needs a new instance. The actor selection goes into the inherited _remoteActorRef
        /// field.
        /// </summary>
        public ClientHTTP(string host, int port, string remoteDirectory, string username, string password, string authentificationPolicy, bool useCredentials, bool useSSL, ActorSelection remoteActorRef)
        {
            this._host = host;
            this._useSSL = useSSL;

            if(!this._host.IsNullOrEmpty())
            {
                if(this._useSSL)
                    this._baseAddress = string.Format("https://{0}:{1}", this._host, port);
                else
                    this._baseAddress = string.Format("http://{0}:{1}", this._host, port);
            }

            this._username = username;
            this._password = password;
            this._authentificationPolicy = authentificationPolicy;
            this._useCredentials = useCredentials;
            this._remoteDirectory = remoteDirectory;
            //Akka
            this._remoteActorRef = remoteActorRef;
        }
        
        /// <summary>
        /// A GET of the remote directory that completes counts as a login; the response body is
        /// discarded. Returns true only when that GET succeeds.
        /// </summary>
        public bool Login()
        {
            bool result = false;
            // Elapsed time is written into the error log entries and passed to Log.
            Stopwatch watch = Stopwatch.StartNew();
            // The client's BaseAddress is the base address joined with the remote directory, so
            // the GET targets that folder rather than the server root.
            using(ExtendedWebClient client = this.CreateRequest(this._remoteDirectory))            
            {
                try
                {                                        
                    // WebClient throws WebException for error status codes such as 401 or 404,
                    // which the first catch below handles.
                    client.DownloadData(new Uri(client.BaseAddress));
                    result = true;
                    if(this._useCredentials)
                        EnergyServerLogger.Instance.Info(LogSubjects.HttpLogin, string.Format("User '{0}' is connected on the HTTP file server '{1}'.", this._username, this._host), _logger);
                    else
                        EnergyServerLogger.Instance.Info(LogSubjects.HttpLogin, string.Format("Anonymous user is connected on the HTTP file server '{0}'.", this._host), _logger);

                    // Success is reported with EventReason.Licensed, the same reason
                    // GetExceptionEventReason chooses for 400 and 401 answers.
                    SendMessage(false, RemoteServerType.Http, this._host, EventReason.Licensed, string.Empty, RemoteServerCommand.Login);
                }
                
                catch(WebException wex)
                {
                    EnergyServerLogger.Instance.Error(LogSubjects.HttpLogin, string.Format("Unable to connect to the HTTP server '{0}' with username '{1}'. Elapsed time '{2}'. {3}", this._host, this._username, watch.Elapsed, wex.Message), _logger);
                    // client.Request holds the last HttpWebRequest that ExtendedWebClient created,
                    // or null if no request was made before the failure.
                    Log(client.Request, wex, watch);
                    SendMessage(true, RemoteServerType.Http, this._host, GetExceptionEventReason(RemoteServerCommand.Login, wex), wex.Message, RemoteServerCommand.Login);
                }
                catch(Exception ex)
                {
                    EnergyServerLogger.Instance.Error(LogSubjects.HttpLogin, string.Format("Unable to connect to the HTTP server '{0}'. Elapsed time '{1}'. {2}", this._host, watch.Elapsed, ex.Message), _logger);
                    Log(client.Request, ex, watch);
                    SendMessage(true, RemoteServerType.Http, this._host, GetExceptionEventReason(RemoteServerCommand.Login, ex), ex.Message, RemoteServerCommand.Login);                                   
                }                
            }
            return result;            
        }

        public bool CreateDirectory(string pathToCreate)
        {
            bool result = false;
            return result;
        }

        /// <summary>
        /// A GET of the folder that the server answers means the folder exists.
        /// </summary>
        public bool DirectoryExists(string directoryPath)
        {
            // The folder path is placed under the configured remote directory, for example "in"
            // and "daily" give "in/daily". Any WebException, including a timeout or an
            // authentication failure, reads as a missing folder; other exceptions reach the
            // caller.
            using(ExtendedWebClient client = this.CreateRequest(this.CreateRemotePath(directoryPath)))
            {
                try
                {
                    client.DownloadData(new Uri(client.BaseAddress));
                    return true;
                }
                catch(WebException wex)
                {
                    _logger.DebugFormat("Folder '{0}' not found on the HTTP server '{1}'. {2}", client.BaseAddress, this._host, wex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Downloads remoteFile, taken relative to the remote directory, into localPath under its
        /// own file name. Returns the local path only when a non-empty file was written; otherwise
        /// it returns an empty string.
        /// </summary>
        public string GetFile(string remoteFile, string localPath)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Starts as remoteFile so the catch blocks have an address to log even if building the
            // full address fails.
            string address = remoteFile;            
            string downloadedFile = string.Empty;
            
            // Only the file name is kept: "out/a.csv" with localPath "C:\in" gives "C:\in\a.csv".
            string localFile = Path.Combine(localPath, Path.GetFileName(remoteFile));

            using(ExtendedWebClient client = this.CreateRequest(this._remoteDirectory))            
            {                                
                try
                {                                        
                    address = RemotePath.Combine(client.BaseAddress, remoteFile);

                    EnergyServerLogger.Instance.Info(LogSubjects.HttpFileGet, string.Format("Start download file '{0}' to '{1}'.", address, localFile), _logger);

                    // DownloadFile logs its own WebException and returns false, so a failed
                    // transfer goes to the else branch below instead of the WebException catch.
                    bool downloaded = this.DownloadFile(client, new Uri(address), localFile);                   
                    if(downloaded)
                    {
                        downloadedFile = localFile;
                        EnergyServerLogger.Instance.Info(LogSubjects.HttpFileGet, string.Format("File download '{0}' completed. Elapsed time '{1}'.", address, watch.Elapsed), _logger);

                        // A successful Get is reported with EventReason.Upload;
                        // GetExceptionEventReason maps Get conflicts to the same reason.
                        SendMessage(false, RemoteServerType.Http, this._host, EventReason.Upload, string.Empty, RemoteServerCommand.Get, Path.GetFileName(localFile));
                    }
                    else
                    {
                        EnergyServerLogger.Instance.Error(LogSubjects.HttpFileGet, string.Format("Unable to download the file '{0}'. Elapsed time '{1}'.", address, watch.Elapsed), _logger);
                        // A failed or empty download is reported with the error flag set to true.
                        SendMessage(true, RemoteServerType.Http, this._host, EventReason.Upload, string.Empty, RemoteServerCommand.Get, Path.GetFileName(localFile));                    
                    }
                }
                catch(WebException wex)
                {
                    EnergyServerLogger.Instance.Error(LogSubjects.HttpFileGet, string.Format("Unable to download the file '{0}'. {1}", address, wex.Message), _logger);
                    Log(client.Request, wex, watch);
                    SendMessage(true, RemoteServerType.Http, this._host, GetExceptionEventReason(RemoteServerCommand.Get, wex), wex.Message, RemoteServerCommand.Get, Path.GetFileName(localFile));
                }
                catch(Exception ex)
                {
                    EnergyServerLogger.Instance.Error(LogSubjects.HttpFileGet, string.Format("Unable to download the file '{0}'. {1}", address, ex.Message), _logger);
                    Log(client.Request, ex, watch);
                    SendMessage(true, RemoteServerType.Http, this._host, GetExceptionEventReason(RemoteServerCommand.Get, ex), ex.Message, RemoteServerCommand.Get, Path.GetFileName(localFile));
                }
            }
            return downloadedFile;
        }

        /// <summary>
        /// Streams a local file to the server with a chunked PUT. The local file is deleted and
        /// true is returned only when FileTransfer reports success and the server answers without
        /// an error status. If FileTransfer returns false but the server still answers, the method
        /// returns false, sends no message and keeps the file.
        /// </summary>
        public bool PutFile(string localFileName, string remoteFilePath)
        {
            bool result = false;
            Stopwatch watch = Stopwatch.StartNew();
            
            // Places the target path under the remote directory before the request address is
            // built.
            remoteFilePath = this.CreateRemotePath(remoteFilePath);
            // The request is built before the try block, so an exception while building it goes
            // straight to the caller; inside the catch blocks request is always set.
            HttpWebRequest request = this.CreateHttpWebRequest(remoteFilePath, localFileName);
                       
            try
            {
                EnergyServerLogger.Instance.Info(LogSubjects.HttpFilePut, string.Format("Start upload file '{0}' to '{1}'.", localFileName, request.Address), _logger);

                using (FileStream sourceStream = File.OpenRead(localFileName))
                {
                    // Because buffering is off and chunking is on, the bytes go to the network as
                    // they are written and the whole file is never held in memory.
                    Stream destinationStream = request.GetRequestStream();
                    
                    bool send = this.FileTransfer(destinationStream, sourceStream);
                                                            
                    // Closing the request stream ends the chunked body; the response is read only
                    // after this.
                    destinationStream.Close();
                    _logger.Debug("Request stream close OK");
                    sourceStream.Dispose();
                    _logger.Debug("SourceStream Dispose OK");

                    // GetResponse throws WebException on an error status, which skips the delete
                    // below so the local file stays on disk.
                    using(HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        string uri = response.ResponseUri.ToString();
                        response.Close();
                    }

                    if(send)
                    {
                        // Deletion happens only after the server has answered; any earlier failure
                        // leaves the source file in place.
                        File.Delete(localFileName);
                        EnergyServerLogger.Instance.Info(LogSubjects.HttpFilePut, string.Format("File upload '{0}' completed. Transfert time '{1}'.", localFileName, watch.Elapsed), _logger);
                        this.SendMessage(false, RemoteServerType.Http, this._host, EventReason.Download, string.Empty, RemoteServerCommand.Put, Path.GetFileName(localFileName));
                                                
                        result = true;
                    }
                }
            }
            catch(WebException wex)
            {
                EnergyServerLogger.Instance.Error(LogSubjects.HttpFilePut, string.Format("Unable to upload the file '{0}'. {1}", localFileName, wex.Message), _logger);
                Log(request, wex, watch);
                SendMessage(true, RemoteServerType.Http, this._host, GetExceptionEventReason(RemoteServerCommand.Put, wex), wex.Message, RemoteServerCommand.Put, Path.GetFileName(localFileName));
            }
            catch(Exception ex)
            {
                EnergyServerLogger.Instance.Error(LogSubjects.HttpFilePut, string.Format("Unable to upload the file '{0}'. {1}", localFileName, ex.Message), _logger);
                Log(request, ex, watch);
                this.SendMessage(true, RemoteServerType.Http, this._host, GetExceptionEventReason(RemoteServerCommand.Put, ex), ex.Message, RemoteServerCommand.Put, Path.GetFileName(localFileName));
            }
            return result;
        }

        protected override ILog GetLogger()
        {
            return _logger;
        }

        /// <summary>
        /// Writes request operation response exception to the log
        /// </summary>
        /// <param name="request">The HttpWebRequest</param>
        ///<param name="ex">The exception</param>
        /// <param name="watch">The stopwatch associated to the operation</param>
        /// <param name="logFunction">The function used to write the log</param>
        protected override void Log(WebRequest request, Exception ex, Stopwatch watch = null, Action<string, Exception> logFunction = null)
        {            
            WebException wex = ex as WebException;
            HttpWebResponse response = wex != null? wex.Response as HttpWebResponse: null;

            if(request != null)
            {

                if(response != null)
                {
                    // TrimEnd with the newline characters removes any trailing carriage returns
                    // and line feeds from the server's status text; a null description falls back
                    // to the status code name.
                    this.Message = string.Format("HTTP command={0}::StatusCode={1}::StatusDescription={2}", request.Method, response.StatusCode, response.StatusDescription != null?response.StatusDescription.TrimEnd(Environment.NewLine.ToCharArray()): response.StatusCode.ToString());
                }
                else
                {
                    this.Message = string.Format("HTTP command={0}", request.Method);
                }
            }

            base.Log(request, ex, watch, logFunction);
        }

        /// <summary>
        /// With remote directory "in", "a.csv" becomes "in/a.csv". With no remote directory the
        /// input comes back unchanged, even when it is null.
        /// </summary>
        private string CreateRemotePath(string remoteFilePath)
        {
            string result = remoteFilePath;

            if(!this._remoteDirectory.IsNullOrEmpty())
            {
                result = this._remoteDirectory.IsNullOrEmpty() ? remoteFilePath : string.Format("{0}/{1}", this._remoteDirectory, remoteFilePath);
            }

            return result;
        }

        /// <summary>
        /// Returns true only when the file exists after the download and is longer than zero bytes;
        /// a zero-byte file counts as a failure but stays on disk. Exceptions other than
        /// WebException reach GetFile's general catch.
        /// </summary>
        private bool DownloadFile(WebClient client, Uri uri, string localFile)
        {
            bool result = false;
            
            try
            {
                client.DownloadFile(uri, localFile);

                FileInfo fi = new FileInfo(localFile);
                if (fi.Exists)
                {
                    result = fi.Length > 0;
                }
            }            
            catch(WebException wex)
            {
                EnergyServerLogger.Instance.Error(LogSubjects.HttpFileGet, string.Format("Unable to download the file '{0}'. {1}", uri, wex.Message), _logger);
            }            
            return result;
        }

        /// <summary>
        /// The upload address is the joined base and remote path, then '/', then the local file
        /// name; for example path P and "C:\out\a.csv" give "P/a.csv".
        /// </summary>
        private HttpWebRequest CreateHttpWebRequest(string remoteFilePath, string localFileName)
        {
            
            string path;

            if(remoteFilePath.IsNullOrEmpty())
            {
                path = this._baseAddress;
            }
            else
            {
                path = RemotePath.Combine(this._baseAddress, remoteFilePath);
            }

            string address = string.Format("{0}/{1}", path, Path.GetFileName(localFileName));

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address);
            request.Method = "PUT";
            // Turning buffering off together with chunked sending lets a large file stream without
            // knowing its length in advance.
            request.AllowWriteStreamBuffering = false;
            request.ContentType = "application/octet-stream";            
            // -1 is Timeout.Infinite, so a slow upload is never cut off by the request timeout.
            request.Timeout = -1;
            request.PreAuthenticate = true;
            request.SendChunked = true;

            // Credentials are keyed on the folder URI rather than the file address;
            // CredentialCache matches by URI prefix, so they still apply to the file under that
            // folder.
            this.SetCredentials(request, path);
            return request; 
        }

        /// <summary>
        /// Builds a client whose BaseAddress is the base address, or the base address joined with
        /// address when one is given.
        /// </summary>
        private ExtendedWebClient CreateRequest(string address = null)
        {
            ExtendedWebClient client = new ExtendedWebClient();
            
            if(address.IsNullOrEmpty())
            {
                client.BaseAddress = this._baseAddress;                
            }
            else
            {
                client.BaseAddress = RemotePath.Combine(this._baseAddress, address);
            }            
            // Uses WebHeaderCollection's single-string "name: value" form of Add.
            client.Headers.Add("User-Agent: Other");
            
            // Must follow the BaseAddress assignment because the credential cache entry is keyed
            // on it.
            this.SetCredentials(client);
            // Replaces ExtendedWebClient's 100-second default with an infinite timeout;
            // GetWebRequest applies it to each request.
            client.Timeout = -1;
            return client;
        }

        /// <summary>
        /// With credentials enabled, the cache holds the user name and password only for the given
        /// URI prefix and authentication type. Otherwise the default credentials of the process are
        /// used.
        /// </summary>
        private void SetCredentials(HttpWebRequest request, string baseAddress)
        {            
            if (this._useCredentials)
            {
                CredentialCache creds = new CredentialCache();
                creds.Add(new Uri(baseAddress), this._authentificationPolicy, new NetworkCredential(this._username, this._password));
                request.Credentials = creds;                
            }
            else
            {
                request.Credentials = CredentialCache.DefaultCredentials;
                request.UseDefaultCredentials = true;
            }
        }
        private void SetCredentials(WebClient request)
        {            
            if (this._useCredentials)
            {
                CredentialCache creds = new CredentialCache();
                creds.Add(new Uri(request.BaseAddress), this._authentificationPolicy, new NetworkCredential(this._username, this._password));
                request.Credentials = creds;                
            }
            else
            {
                request.Credentials = CredentialCache.DefaultCredentials;
                request.UseDefaultCredentials = true;
            }
        }
        
        
        /// <summary>
        /// Has the signature of a RemoteCertificateValidationCallback. Accepts the server
        /// certificate only when there is no SSL policy error; otherwise it logs the certificate
        /// subject and the error and rejects it.
        /// </summary>
        private static bool ValidateRemoteCertificate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            bool result = false;
            // If the certificate is a valid, signed certificate, return true.
            if(error == SslPolicyErrors.None)
            {
                result = true;
            }
            else
            {
                EnergyServerLogger.Instance.Info(LogSubjects.HttpCertificate, "Certificate is not valid. SSL Connection failed.", null);
                _logger.DebugFormat("X509Certificate [{0}] Policy Error: '{1}'", cert.Subject, error.ToString());
            }
            return result;
        }

        /// <summary>
        /// Starts from EventReason.Error and refines it only for protocol errors that carry an HTTP
        /// response. 400 and 401 give Licensed. 404 gives NotFound only for Delete. 409 and 403
        /// give Upload for Get and Download for Put. A PUT answered with 409 becomes Download; a
        /// timeout stays Error.
        /// </summary>
        private EventReason GetExceptionEventReason(RemoteServerCommand command, Exception ex)
        {
            WebException wex = ex as WebException;
            EventReason result = EventReason.Error;

            if(wex != null && wex.Status == WebExceptionStatus.ProtocolError)
            {
                HttpWebResponse response = wex.Response as HttpWebResponse;
                if(response != null)
                {
                    if(response.StatusCode == HttpStatusCode.BadRequest || response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        result = EventReason.Licensed;
                    }
                    else if(response.StatusCode == HttpStatusCode.NotFound)
                    {
                        if(command == RemoteServerCommand.Delete)
                        {
                            result = EventReason.NotFound;
                        }
                    }
                    else if(response.StatusCode == HttpStatusCode.Conflict || response.StatusCode == HttpStatusCode.Forbidden)
                    {
                        if(command == RemoteServerCommand.Get)
                        {
                            result = EventReason.Upload;
                        }
                        else if(command == RemoteServerCommand.Put)
                        {
                            result = EventReason.Download;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only sets the flag and suppresses finalization; every web client is created and disposed
        /// inside a single operation, so nothing else is held between calls.
        /// </summary>
        public void Dispose()
        {
            if(!this._disposed)
            {
                this._disposed = true;
                // Suppress finalization.
                GC.SuppressFinalize(this);
            }
        }
    }
}
