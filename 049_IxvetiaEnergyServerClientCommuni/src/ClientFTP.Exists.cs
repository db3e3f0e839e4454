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
        public bool DirectoryExists(string directoryPath)
        {
            return Exists(WebRequestMethods.Ftp.ListDirectory, this.CreateRemotePath(directoryPath) + "/");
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
