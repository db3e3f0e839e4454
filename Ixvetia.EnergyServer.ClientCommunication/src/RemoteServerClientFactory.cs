/*
 * Turns a configured RemoteServer into the matching protocol client singleton, HTTP or FTP. It
 * then initializes that client with the local directories, the endpoint and the decrypted
 * credentials. Whichever client is chosen, Stop is first called on the other one, so the previous
 * protocol's client is halted before the switch.
 */
using System;
using System.Linq;
using log4net;
using Ixvetia.EnergyServer.Model;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.Framework.Extension;
using Ixvetia.Framework.Logger;
using Ixvetia.Framework.Logger.Log4net;

namespace Ixvetia.EnergyServer.ClientCommunication
{
    internal static class RemoteServerClientFactory
    {
        #region Variables

        private static Ixvetia.Framework.Logger.ILog _logger = new LogFactory().GetLogger(typeof(RemoteServerClientFactory));

        #endregion

        #region Public methods

        public static IRemoteServerClient Create(string incomingDirectory, string outgoingDirectory, RemoteServer remoteServer)
        {
            IRemoteServerClient remoteServerClient;
            // Credentials must be a NetworkCredential; otherwise the as-cast yields null and the
            // next line throws a NullReferenceException.
            NetworkCredential networkCredential = remoteServer.Credentials as NetworkCredential;
            // The stored password is decrypted here before it is passed to either client.
            string password = AESCrypto.AESDecrypt(networkCredential.Password);
            // Only the first configured folder's name is used as the remote directory.
            string remoteDirectory = remoteServer.Folders.FirstOrDefault().Maybe(item => item.Name);

            switch (remoteServer.ServerType)
            {
                case RemoteServerType.HTTP:
                    FTPRemoteServerClient.Instance.Stop();
                    HTTPRemoteServerClient.Instance.Initialize(incomingDirectory, outgoingDirectory, remoteDirectory, remoteServer.EndPoint.Address, remoteServer.EndPoint.Port, networkCredential.UserName, password, networkCredential.AuthentificationPolicy.ToString(), remoteServer.SecureCommunication);
                    remoteServerClient = HTTPRemoteServerClient.Instance;
                    break;
                case RemoteServerType.FTP:
                    HTTPRemoteServerClient.Instance.Stop();
                    FTPRemoteServerClient.Instance.Initialize(incomingDirectory, outgoingDirectory, remoteDirectory, remoteServer.EndPoint.Address, remoteServer.EndPoint.Port, networkCredential.UserName, password, remoteServer.SecureCommunication, remoteServer.UsePassive);
                    remoteServerClient = FTPRemoteServerClient.Instance;
                    break;
                // An unknown type stops neither client and returns null, which RemoteServerManager
                // then handles like having no configured server.
                default:
                    _logger.Info("Unknow remote server");
                    remoteServerClient = null;
                    break;
            }

            return remoteServerClient;
        }

        #endregion
    }
}
