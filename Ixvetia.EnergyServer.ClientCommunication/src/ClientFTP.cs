namespace Ixvetia.EnergyServer.ClientCommunication
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using Akka.Actor;
    using log4net;
    using Ixvetia.EnergyServer.Infrastructure;
    using Ixvetia.Framework.Extension;

    /// <summary>
    /// Class permits access in FTP and upload/delete file on destination FTP
    /// </summary>
    public sealed partial class ClientFTP : ClientCommunication, IClientFTP, IDisposable
    {
        /// <summary>
        /// Static, so it is shared by all instances. GetLogger returns it, so base-class helpers
        /// such as FileTransfer log under the same name.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(typeof(ClientFTP));

        // Host of FTP server
        private string _host;

        // Port of FTP server
        private int _port;

        // Base address corresponding to "serverName/port"
        private string _baseAddress = string.Empty;

        // FTP server remote directory
        private string _remoteDirectory;

        // User name FTP
        private string _username = string.Empty;

        // Password for FTP
        private string _password = string.Empty;

        // Encrypted
        private bool _useSSL = false;

        // UsePassive
        private bool _usePassive = true;

        // Extension for file transfert
        private const string _extensionForTransfer = ".partial";

        private bool _disposed = false;
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientFTP"/> class
        /// </summary>
        public ClientFTP(string host, int port, string remoteDirectory, string username, string password, bool useSSL, bool usePassive, ActorSelection remoteActorRef)
        {
            // Host of FTP server
            _host = host;

            // Port of FTP server
            _port = port;

            // Base address corresponding to "serverName/port"
            if (!string.IsNullOrEmpty(_host) && _port != 0)
            {
                this._baseAddress = "ftp://" + this._host + ":" + this._port;
            }

            // FTP remote directory
            this._remoteDirectory = RemotePath.Combine("/", remoteDirectory);

            // FTP username and password
            this._username = username;
            // Used to build a NetworkCredential on every request in CreateRequest.
            this._password = password;

            // Encrypted
            this._useSSL = useSSL;

            // UsePassive
            this._usePassive = usePassive;

            // Base-class field read by SendMessage. When it is null, events are dropped without
            // error.
            _remoteActorRef = remoteActorRef;
        }

        #endregion Constructor

        /// <summary>
        /// Supplies the base Logger property, so LogPercentage and FileTransfer log under
        /// ClientFTP.
        /// </summary>
        protected override ILog GetLogger()
        {
            return _logger;
        }

        /// <summary>
        /// Log method for web response exception
        /// </summary>
        protected override void Log(WebRequest request, Exception ex, Stopwatch watch = null, Action<string, Exception> logFunction = null)
        {
            WebException webEx = ex as WebException;
            // An FtpWebResponse is present only for protocol-level failures; timeouts or
            // name-resolution errors carry none.
            FtpWebResponse ftpWebResp = (webEx != null) ? webEx.Response as FtpWebResponse : null;

            if (request != null)
            {
                if (ftpWebResp != null)
                {
                    // Trailing newlines are trimmed from the server text, and the status code name
                    // is used when there is no description. Example: an upload rejected with 550
                    // gives "FTP
                    // command=STOR::StatusCode=ActionNotTakenFileUnavailable::StatusDescription=550
                    // ...".
                    this.Message = string.Format("FTP command={0}::StatusCode={1}::StatusDescription={2}", request.Method, ftpWebResp.StatusCode, ftpWebResp.StatusDescription != null ? ftpWebResp.StatusDescription.TrimEnd(Environment.NewLine.ToCharArray()) : ftpWebResp.StatusCode.ToString());
                }
                else
                {
                    this.Message = string.Format("FTP command={0}", request.Method);
                }
            }

            // With a null request, Message is left as it was before this call, and the base method
            // appends the elapsed time to it before logging.
            base.Log(request, ex, watch, logFunction);
        }

        #region IClientFTP methods

        /// <summary>
        /// Method responsible of the connect and login of FTP server
        /// </summary>
        public bool Login()
        {
            // Indicate if the user is connected
            bool isConnected = false;

            // Create a request to get login the server
            FtpWebRequest request = null;
            FtpWebResponse response = null;

            // Times the operation; the elapsed time appears in both the success and the failure
            // logs.
            Stopwatch watch = Stopwatch.StartNew();
            try
            {
                // Create a FTP request in order to login
                request = this.CreateRequest(WebRequestMethods.Ftp.PrintWorkingDirectory);
                // PWD against the bare base address acts as the login probe: getting a response
                // means the connection opened and the credentials were accepted.
                using (response = (FtpWebResponse)request.GetResponse())
                {
                    EnergyServerLogger.Instance.Info(LogSubjects.FtpLogin, string.Format("User '{0}' is connected on the FTP server '{1}'. Elapsed time '{2}'.", _username, _host, watch.Elapsed), _logger);

                    // Login is succeed
                    isConnected = true;

                    // A state of false marks a non-error event; the reason carries the server's
                    // status line.
                    this.SendMessage(false, RemoteServerType.FTP, _host, EventReason.CONNECTION_ESTABLISHED, response.StatusDescription, RemoteServerCommand.CONNECT);
                }
            }
            catch (WebException wex)
            {
                EnergyServerLogger.Instance.Error(LogSubjects.FtpLogin, string.Format("Unable to connect to the FTP server '{0}' with username '{1}'. Elapsed time '{2}'. {3}", _host, this._username, watch.Elapsed, wex.Message), _logger);
                this.Log(request, wex, watch);

                // The reason is derived from the FTP status. For example, a 530 reply maps to
                // CONNECTION_ESTABLISHED with state true, and the detail is the server text, or
                // the exception message when there is none.
                this.SendMessage(true, RemoteServerType.FTP, _host, GetExceptionEventReason(RemoteServerCommand.CONNECT, wex), GetReasonMessage(wex), RemoteServerCommand.CONNECT);
            }
            catch (Exception ex)
            {
                EnergyServerLogger.Instance.Error(LogSubjects.FtpLogin, string.Format("Unable to connect to the FTP server '{0}'. Elapsed time '{1}'. {2}", _host, watch.Elapsed, ex.Message), _logger);
                this.Log(request, ex, watch);

                // A non-WebException always maps to UNEXPECTED_ERROR.
                this.SendMessage(true, RemoteServerType.FTP, _host, GetExceptionEventReason(RemoteServerCommand.CONNECT, ex), ex.Message, RemoteServerCommand.CONNECT);
            }

            // False after any caught failure.
            return isConnected;
        }

        /// <summary>
        /// Method responsible of getting file from FTP server
        /// </summary>
        public string GetFile(string remoteFile, string localPath)
        {
            // The request to get the file
            FtpWebRequest request = null;
            FtpWebResponse response = null;
            Stopwatch watch = Stopwatch.StartNew();

            _logger.Debug("Login");

            // Define the local file path
            string localFilepath = Path.Combine(localPath, Path.GetFileName(remoteFile));

            // Complete the file path
            string absRemotePath = this.CreateRemotePath(remoteFile);

            try
            {
                // RETR on the path resolved under the remote directory.
                request = this.CreateRequest(WebRequestMethods.Ftp.DownloadFile, absRemotePath);

                EnergyServerLogger.Instance.Info(LogSubjects.FtpFileGet, string.Format("Start download file '{0}' to '{1}'.", request.RequestUri, localFilepath), _logger);
                using (response = (FtpWebResponse)request.GetResponse())
                {
                    using (Stream reader = response.GetResponseStream())
                    {
                        // Copies the response body into the local file, overwriting any existing
                        // file with that name.
                        this.SaveStreamToFile(reader, localFilepath);
                    }

                    EnergyServerLogger.Instance.Info(LogSubjects.FtpFileGet, string.Format("File download '{0}' completed. Elapsed time '{1}'.", request.RequestUri, watch.Elapsed), _logger);

                    // Only the bare file name goes into the event, not the local directory.
                    this.SendMessage(false, RemoteServerType.FTP, _host, EventReason.FILE_RECEPTION_DONE, response.StatusDescription, RemoteServerCommand.GET, Path.GetFileName(localFilepath));
                }
            }
            catch (WebException wex)
            {
                EnergyServerLogger.Instance.Error(LogSubjects.FtpFileGet, string.Format("Unable to download the file '{0}'. Elapsed time '{1}'. {2}", absRemotePath, watch.Elapsed, wex.Message), _logger);
                this.Log(request, wex, watch);

                this.SendMessage(true, RemoteServerType.FTP, _host, GetExceptionEventReason(RemoteServerCommand.GET, wex), GetReasonMessage(wex), RemoteServerCommand.GET, Path.GetFileName(localFilepath));
            }
            catch (Exception ex)
            {
                EnergyServerLogger.Instance.Error(LogSubjects.FtpFileGet, string.Format("Unable to download the file '{0}'. Elapsed time '{1}'. {2}", absRemotePath, watch.Elapsed, ex.Message), _logger);
                this.Log(request, ex, watch);

                this.SendMessage(true, RemoteServerType.FTP, _host, GetExceptionEventReason(RemoteServerCommand.GET, ex), ex.Message, RemoteServerCommand.GET, Path.GetFileName(localFilepath));
            }

            // Returned whether or not the download succeeded; the outcome is visible only through
            // the event and the logs.
            return localFilepath;
        }

        /// <summary>
        /// Method responsible of putting file in FTP server, returns indicates if succeeded
        /// </summary>
        public bool PutFile(string fileName, string remotePath)
        {
            // Indicates if the upload is succeeded
            bool isSuccedded = false;

            // The FTP request
            FtpWebRequest request = null;
            string fileNameExtensionPartial = string.Empty;
            // Both streams start as null so the finally block disposes only what was actually
            // opened.
            FileStream sourceStream = null;
            Stream requestStream = null;

            Stopwatch watch = Stopwatch.StartNew();

            // Places the target directory under the configured remote root.
            remotePath = this.CreateRemotePath(remotePath);
            // If the caller passes a name ending in ".partial", such as a file left by an earlier
            // failed upload, it is renamed back first: "data.csv.partial" becomes "data.csv".
            fileName = this.RemoveLocalFileExtensionPartial(@fileName);
            string remoteFilePath = RemotePath.Combine(remotePath, Path.GetFileName(@fileName));
            // The full URI is used only for the log line.
            string path = RemotePath.Combine(this._baseAddress, remoteFilePath);

            EnergyServerLogger.Instance.Info(LogSubjects.FtpFilePut, string.Format("Start upload file '{0}' to '{1}'.", @fileName, path), _logger);

            // Store the file extension
            string originalFilenameExtension = Path.GetExtension(@fileName);
            try
            {
                // Removes the remote file with the final name so that the later rename does not
                // target an existing file.
                if (this.RemoteFileExist(remoteFilePath))
                {
                    this.DeleteRemoteFile(remoteFilePath);
                }

                // Both names get the suffix: "data.csv" becomes "data.csv.partial" locally and
                // remotely.
                fileNameExtensionPartial = this.AddFileExtensionPartial(@fileName);
                remoteFilePath = this.AddFileExtensionPartial(remoteFilePath);

                // Moves the local file rather than copying it, replacing any stale ".partial"
                // file. From here on the original local name no longer exists.
                this.PrepareLocalFileTransfer(@fileName, fileNameExtensionPartial);

                // Define the FTP request
                request = this.CreateRequest(WebRequestMethods.Ftp.UploadFile, remoteFilePath);

                // Read the file and trace as the number a byte read
                sourceStream = new FileStream(fileNameExtensionPartial, FileMode.Open, FileAccess.Read);

                // Opening the request stream starts the STOR data transfer.
                requestStream = request.GetRequestStream();
                if (requestStream != null)
                {
                    // Send the file in chunk
                    bool transferSucceeded = this.FileTransfer(requestStream, sourceStream);

                    // End of file transfert
                    this.DisposeStream(requestStream, "RequestStream");
                    // Closing the request stream completes the upload, so the server holds the
                    // whole file before the rename is sent. The finally block disposes both
                    // streams again.
                    this.DisposeStream(sourceStream, "SourceStream");

                    // FileTransfer returns false only when a WebException occurs during the copy;
                    // other exceptions are rethrown and reach the catch blocks below.
                    if (transferSucceeded)
                    {
                        // Upload the temporary file with the final name
                        bool result = this.RenameFileExtension(Path.GetFileName(fileNameExtensionPartial), remoteFilePath, originalFilenameExtension);

                        if (result)
                        {
                            // The local ".partial" file is deleted only after the remote rename
                            // succeeds. On every other path the local file stays under its
                            // ".partial" name.
                            File.Delete(fileNameExtensionPartial);

                            EnergyServerLogger.Instance.Info(LogSubjects.FtpFilePut, string.Format("File upload '{0}' completed. Elapsed time '{1}'.", @fileName, watch.Elapsed), _logger);

                            // Files is sent
                            isSuccedded = true;
                            this.SendMessage(false, RemoteServerType.FTP, _host, EventReason.FILE_TRANSFER_COMPLETE, "Success", RemoteServerCommand.PUT, Path.GetFileName(fileName));
                        }
                        else
                        {
                            EnergyServerLogger.Instance.Error(LogSubjects.FtpFileRename, string.Format("Unable to rename the remote file '{0}'. Elapsed time '{1}'.", @fileName, watch.Elapsed), _logger);

                            // A failed rename is reported with the FILE_TRANSFER_COMPLETE reason,
                            // state true and the detail "Error".
                            this.SendMessage(true, RemoteServerType.FTP, _host, EventReason.FILE_TRANSFER_COMPLETE, "Error", RemoteServerCommand.PUT, Path.GetFileName(fileName));
                        }
                    }
                    else
                    {
                        EnergyServerLogger.Instance.Error(LogSubjects.FtpFilePut, string.Format("Unable to upload file '{0}'. Elapsed time '{1}'.", @fileName, watch.Elapsed), _logger);
                        this.SendMessage(true, RemoteServerType.FTP, _host, EventReason.FILE_TRANSFER_COMPLETE, "Error", RemoteServerCommand.PUT, Path.GetFileName(fileName));
                    }
                }
            }
            catch (WebException wex)
            {
                EnergyServerLogger.Instance.Error(LogSubjects.FtpFilePut, string.Format("Unable to upload file '{0}'. Elapsed time '{1}'. {2}", @fileName, watch.Elapsed, wex.Message), _logger);
                this.Log(request, wex, watch);

                this.SendMessage(true, RemoteServerType.FTP, _host, GetExceptionEventReason(RemoteServerCommand.PUT, wex), GetReasonMessage(wex), RemoteServerCommand.PUT, Path.GetFileName(fileName));
            }
            catch (Exception ex)
            {
                EnergyServerLogger.Instance.Error(LogSubjects.FtpFilePut, string.Format("Unable to upload file '{0}'. Elapsed time '{1}'. {2}", @fileName, watch.Elapsed, ex.Message), _logger);
                this.Log(request, ex, watch);

                this.SendMessage(true, RemoteServerType.FTP, _host, GetExceptionEventReason(RemoteServerCommand.PUT, ex), ex.Message, RemoteServerCommand.PUT, Path.GetFileName(fileName));
            }
            finally
            {
                // Runs on every path, including exceptions. DisposeStream logs errors from Dispose
                // instead of throwing them.
                if (requestStream != null)
                {
                    this.DisposeStream(requestStream, "RequestStream");
                }

                if (sourceStream != null)
                {
                    sourceStream.Dispose();
                }
            }

            return isSuccedded;
        }

        /// <summary>
        /// Walks the path one segment at a time, creating each level that does not exist so parents
        /// come before children, and stops at the first failure. For "a/b/c" it checks "a", then
        /// "a/b", then "a/b/c". Empty segments from repeated or edge slashes are skipped, so "" or
        /// "/" returns true without any request.
        /// </summary>
        public bool CreateDirectory(string remoteFilePath)
        {
            // create the shortpath by splitting remoteFilePath into an array with each '/'
            bool result = true;

            string shortpath = string.Empty;
            foreach (string foldername in remoteFilePath
                .Split('/')
                .Where(item => !string.IsNullOrEmpty(item)))
            {
                // The first segment is taken as it is; later segments are appended to the path
                // built so far.
                shortpath = shortpath == string.Empty ? foldername : RemotePath.Combine(shortpath, foldername);

                if (!DirectoryExists(shortpath))
                {
                    // MakeDirectory resolves this relative path under the remote root.
                    result = MakeDirectory(shortpath);
                    if (!result)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Delete the file on the remote server
        /// </summary>
        /// <param name="filename">The file to delete</param>
        /// <returns>True if deleting is success False if deleting is not success.</returns>
        public bool DeleteRemoteFile(string filename)
        {
            bool result = false;
            FtpWebRequest request = null;
            Stopwatch watch = Stopwatch.StartNew();
            // The file name is used as given, without CreateRemotePath; PutFile passes an already
            // resolved path. Only WebException is caught, so other exceptions reach the caller,
            // which in PutFile is its catch-all.
            try
            {
                // create an Ftp Request
                request = this.CreateRequest(WebRequestMethods.Ftp.DeleteFile, filename);

                using (var response = (FtpWebResponse)request.GetResponse())
                {
                    result = true;

                    EnergyServerLogger.Instance.Info(LogSubjects.FtpFileDelete, string.Format("File '{0}' is removed from remote FTP server. Elapsed time '{1}'.", request.RequestUri, watch.Elapsed), _logger);
                }
            }
            catch (WebException webex)
            {
                EnergyServerLogger.Instance.Error(LogSubjects.FtpFileDelete, string.Format("Unable to remove file '{0}'. Elapsed time '{1}'. {2}", filename, watch.Elapsed, webex.Message), _logger);
                this.Log(request, webex, watch);
            }

            return result;
        }

        #endregion IClientFTP methods

        #region Private methods

        /// <summary>
        /// Remove the extension of the ".partial" extension
        /// </summary>
        private string RemoveLocalFileExtensionPartial(string file)
        {
            string result = file;

            // Remove the ".partial" extension
            if (file.EndsWith(_extensionForTransfer))
            {
                // Cuts at the last dot, so "data.csv.partial" becomes "data.csv".
                result = file.Remove(file.LastIndexOf('.'));

                try
                {
                    // A failed move, for example when the target already exists, is logged, and
                    // the stripped name is still returned.
                    File.Move(file, result);
                }
                catch (Exception ex)
                {
                    EnergyServerLogger.Instance.Error(LogSubjects.FtpFileMove, string.Format("Unable to move the file '{0}' to '{1}. {2}", file, result, ex.Message), _logger);
                    _logger.Error("Details : ", ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Allows to make directories
        /// </summary>
        private bool MakeDirectory(string path)
        {
            bool createSuccess = false;
            FtpWebRequest ftpRequest = null;

            // Resolved under the remote root for the request; the events below use the path as
            // passed in.
            string absPath = this.CreateRemotePath(path);
            Stopwatch watch = Stopwatch.StartNew();

            try
            {
                // Create the request of making directory
                ftpRequest = this.CreateRequest(WebRequestMethods.Ftp.MakeDirectory, absPath);

                // Get the response
                using (FtpWebResponse makeDirectoryResponse = (FtpWebResponse)ftpRequest.GetResponse())
                {
                    EnergyServerLogger.Instance.Info(LogSubjects.FtpDirCreate, string.Format("Create directory '{0}' on FTP server '{1}'. Elapsed time '{2}'.", absPath, _host, watch.Elapsed), _logger);

                    createSuccess = true;
                    this.SendMessage(false, RemoteServerType.FTP, _host, EventReason.CREATE_DIRECTORY_COMPLETE, makeDirectoryResponse.StatusDescription, RemoteServerCommand.MAKE_DIRECTORY, path);
                }
            }
            catch (WebException wex)
            {
                // The event path is the remote root plus the path with every occurrence of the
                // root text removed. For example, root "/out" and path "/out/a" give "/a", which
                // is then joined to the root.
                string eventFile = RemotePath.Combine(_remoteDirectory, path.Replace(_remoteDirectory, string.Empty));

                EnergyServerLogger.Instance.Error(LogSubjects.FtpDirCreate, string.Format("Unable to create the remote directory '{0}'. Elapsed time '{1}.", absPath, watch.Elapsed), _logger);
                this.Log(ftpRequest, wex, watch);

                this.SendMessage(true, RemoteServerType.FTP, _host, GetExceptionEventReason(RemoteServerCommand.MAKE_DIRECTORY, wex), GetReasonMessage(wex), RemoteServerCommand.MAKE_DIRECTORY, eventFile);
            }
            catch (Exception ex)
            {
                string eventFile = RemotePath.Combine(_remoteDirectory, path.Replace(_remoteDirectory, string.Empty));

                EnergyServerLogger.Instance.Error(LogSubjects.FtpDirCreate, string.Format("Unable to create the remote directory '{0}'. Elapsed time '{1}.", absPath, watch.Elapsed), _logger);
                this.Log(ftpRequest, ex, watch);

                this.SendMessage(true, RemoteServerType.FTP, _host, GetExceptionEventReason(RemoteServerCommand.MAKE_DIRECTORY, ex), ex.Message, RemoteServerCommand.MAKE_DIRECTORY, eventFile);
            }

            return createSuccess;
        }

        /// <summary>
        /// Method permits to create the remote path
        /// </summary>
        private string CreateRemotePath(string remoteFilePath)
        {
            // Define the remote path is equal to "remoteFilePath"
            string remotePath = remoteFilePath;

            // Add char if need
            remoteFilePath = RemotePath.Combine("/", remoteFilePath);
            // Adds the remote root unless the slash-prefixed path already starts with it, or is
            // itself a prefix of it. The test is a plain string prefix, so with root "/out",
            // "/outbox/x" counts as already under it. When nothing is added, the caller's original
            // string is returned, not the slash-prefixed one.
            if (!this._remoteDirectory.IsNullOrEmpty() && (!this._remoteDirectory.StartsWith(remoteFilePath) && !remoteFilePath.StartsWith(this._remoteDirectory)))
            {
                remotePath = RemotePath.Combine(this._remoteDirectory , remoteFilePath);
            }

            // Complete the file path
            return remotePath;
        }

        /// <summary>
        /// Method permits to create the request
        /// </summary>
        private FtpWebRequest CreateRequest(string method, string address = null)
        {
            // Create the request of login
            FtpWebRequest request = null;

            // With no address, the request targets the bare base address; Login uses this.
            if (address == null)
            {
                request = (FtpWebRequest)WebRequest.Create(_baseAddress);
            }
            else
            {
                request = (FtpWebRequest)WebRequest.Create(RemotePath.Combine(_baseAddress, address));
            }

            // Mode binary
            request.UseBinary = true;

            // User identification
            request.Credentials = new NetworkCredential(this._username, this._password);

            // Persistent connection to the server
            request.KeepAlive = true;

            // Permits to use the passive mode
            request.UsePassive = _usePassive;

            // Enable SSL
            request.EnableSsl = _useSSL;

            // Define the method
            request.Method = method;

            // Binary mode avoids line-ending conversion, and KeepAlive lets later requests reuse
            // the control connection. When SSL is on, certificates go through the
            // CertificateValidator callback once it has been started.
            return request;
        }

        /// <summary>
        /// Method which saves the answer in File
        /// </summary>
        private void SaveStreamToFile(Stream reader, string localFile)
        {
            // Compute a buffer 2046 which corresponds at the size of request answer
            int byteRead = 0;
            // Copies the stream in 2 KB chunks into a file opened with FileMode.Create, which
            // truncates any existing file.
            var buffer = new Byte[2048];

            // The stream to write file
            using (FileStream fileStream = new FileStream(localFile, FileMode.Create))
            {
                // Write and read file
                while (true)
                {
                    byteRead = reader.Read(buffer, 0, buffer.Length);

                    // Read returns 0 only at the end of the stream.
                    if (byteRead == 0)
                    {
                        break;
                    }

                    // Send the answer in the file
                    fileStream.Write(buffer, 0, byteRead);
                }
            }
        }

        /// <summary>
        /// Renames the remote ".partial" file to the local name with its last extension removed.
        /// RenameTo gets only a bare name, for example "data.csv" from "data.csv.partial".
        /// </summary>
        private bool RenameFileExtension(string filename, string remoteFilePath, string originalFilenameExtension)
        {
            bool result = false;

            string newFilename = filename.Substring(0, filename.LastIndexOf('.'));

            FtpWebRequest request = null;
            FtpWebResponse response = null;

            // The rename attempt runs through RetryFtp.Retry with a count of 3; result becomes
            // true only after an attempt has received the rename response.
            RetryFtp.Retry(3, () =>
                {
                    _logger.Debug("Before RenameFileExtension CreateRequest");
                    request = this.CreateRequest(WebRequestMethods.Ftp.Rename, remoteFilePath);
                    _logger.Debug("After RenameFileExtension CreateRequest");
                    request.RenameTo = newFilename;

                    _logger.Debug("Before RenameFileExtension GetResponse");
                    response = (FtpWebResponse)request.GetResponse();
                    _logger.InfoFormat("Renaming file '{0}' to '{1}' done.", filename, newFilename);
                    // Closes the response so the connection is released before the next request.
                    response.Close();
                    _logger.Debug("After RenameFileExtension Close");
                    result = true;

                    return result;
                });

            return result;
        }

        private string AddFileExtensionPartial(string filename)
        {
            // Appends the suffix: "x.csv" becomes "x.csv.partial".
            return filename + _extensionForTransfer;
        }

        private void PrepareLocalFileTransfer(string filename, string destFilename)
        {
            // A stale destination is deleted first, because File.Move throws when the destination
            // already exists.
            if (File.Exists(destFilename))
            {
                File.Delete(destFilename);
            }

            File.Move(filename, destFilename);
            _logger.InfoFormat("File renamed from '{0}' to '{1}'.", filename, destFilename);
        }

        private string GetReasonMessage(WebException webEx)
        {
            string reason = string.Empty;

            // The server's status text is preferred; when there is no FTP response, such as on a
            // timeout, the exception message is used instead.
            FtpWebResponse ftpResponse = webEx.Response as FtpWebResponse;
            if (ftpResponse != null)
            {
                reason = ftpResponse.StatusDescription;
            }

            // Fallback
            if (string.IsNullOrEmpty(reason))
            {
                reason = webEx.Message;
            }

            return reason;
        }

        /// <summary>
        /// Get the Exception Event Reason
        /// </summary>
        private EventReason GetExceptionEventReason(RemoteServerCommand command, Exception ex)
        {
            WebException webEx = ex as WebException;
            EventReason eventReason = EventReason.UNEXPECTED_ERROR;

            if (webEx != null)
            {
                // Only a ProtocolError that carries an FTP response changes the reason. 530 maps
                // to CONNECTION_ESTABLISHED, and 550 maps to the reason for the failed command.
                // Other codes, and 550 for CONNECT, stay UNEXPECTED_ERROR. Callers send state true
                // with these reasons, so the reason names the operation that failed.
                switch (webEx.Status)
                {
                    case WebExceptionStatus.ProtocolError:
                        FtpWebResponse webResp = webEx.Response as FtpWebResponse;
                        if (webResp != null)
                        {
                            switch (webResp.StatusCode)
                            {
                                case FtpStatusCode.NotLoggedIn:
                                    eventReason = EventReason.CONNECTION_ESTABLISHED;
                                    break;

                                case FtpStatusCode.ActionNotTakenFileUnavailable:
                                    if (command == RemoteServerCommand.MAKE_DIRECTORY)
                                    {
                                        eventReason = EventReason.CREATE_DIRECTORY_COMPLETE;
                                    }
                                    else if (command == RemoteServerCommand.PUT)
                                    {
                                        eventReason = EventReason.FILE_TRANSFER_COMPLETE;
                                    }
                                    else if (command == RemoteServerCommand.GET)
                                    {
                                        eventReason = EventReason.FILE_RECEPTION_DONE;
                                    }

                                    break;
                            }
                        }

                        break;
                }
            }

            return eventReason;
        }

        #endregion Private methods

        /// <summary>
        /// Marks the instance as disposed and suppresses finalization once; repeated calls do
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
                GC.SuppressFinalize(this);
            }
        }
    }
}
