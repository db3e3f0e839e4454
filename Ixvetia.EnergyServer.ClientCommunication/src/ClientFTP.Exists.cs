namespace Ixvetia.EnergyServer.ClientCommunication
{
    using System;
    using System.Net;

    /// <summary>
    /// Existence checks on the FTP server: a request on the path that the server answers means it
    /// is there.
    /// </summary>
    public sealed partial class ClientFTP
    {
        /// <summary>
        /// The address names the folder itself ("/."; CreateRequest trims a trailing '/'), so the
        /// request changes into the folder (CWD) before listing it, which a server refuses for a
        /// missing folder; some servers (vsftpd) answer a listing of a missing name as an empty one.
        /// </summary>
        public bool DirectoryExists(string directoryPath)
        {
            return Exists(WebRequestMethods.Ftp.ListDirectory, this.CreateRemotePath(directoryPath) + "/.");
        }

        private bool RemoteFileExist(string remoteFilePath)
        {
            return Exists(WebRequestMethods.Ftp.GetFileSize, remoteFilePath);
        }

        private bool Exists(string method, string remotePath)
        {
            FtpWebRequest request = null;
            try
            {
                request = this.CreateRequest(method, remotePath);
                using (var response = (FtpWebResponse)request.GetResponse())
                {
                    return true;
                }
            }
            catch (WebException wex)
            {
                _logger.DebugFormat("'{0}' not found on the FTP server '{1}'. {2}", remotePath, _host, wex.Message);
                return false;
            }
        }
    }
}
