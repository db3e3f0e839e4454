/*
 * Routes a service call either to local code or to a remote RAS over WCF. The non-generic base
 * decides from configuration and the IP whether a target is local. The generic subclass holds one
 * target IP. In CallMethod it either runs the local action, or ensures the client session is
 * connected to that RAS through ConnectedClientRASContext and then passes a client from the
 * subclass's CreateClient to the remote action.
 */
using Ixvetia.Framework.Network;
using System;
using System.Configuration;
using log4net;

namespace Ixvetia.RemoteReading.Service
{
    using Rennetix.WCFClient.Base;
    using Ixvetia.RemoteReading.Client;
    using Ixvetia.RemoteReading.Contract;
    using Ixvetia.RemoteReading.Message;

    public abstract class ProxyManager
    {
        private static readonly ILog s_logger = LogManager.GetLogger(typeof(ProxyManager));
        private static readonly string AppSettingDisableProxy = "DisableProxy";

        /// <summary>
        /// This method looks in controlloer context wether the IP is
        /// for local web frotal or spot one
        /// </summary>
        public static bool IsLocal(string ipAdress)
        {
            // Starts as true, so when DisableProxy is set to true, every address is treated as
            // local.
            bool w_isLocalProxy = true;
            
            bool w_isDisableProxy = false;
            // A missing or unparsable DisableProxy setting leaves the flag false, so the IP check
            // applies.
            Boolean.TryParse(ConfigurationManager.AppSettings[AppSettingDisableProxy], out w_isDisableProxy);
            if (!w_isDisableProxy)
            {
                w_isLocalProxy = Toolbox.IsLocalIpAddress(ipAdress);
            }
            return w_isLocalProxy;
        }
    }

    public abstract class ProxyManager<T> : ProxyManager where T : class
    {
        private static ILog s_logger = LogManager.GetLogger(typeof(ProxyManager<T>));
        /// <summary>
        /// A null or empty value makes every CallMethod run the local action. ProxyManagerFactory
        /// passes null when it cannot resolve a device's address.
        /// </summary>
        private string _IP;

        /// <summary>
        /// Factory method to be implemented by derived classes
        /// </summary>
        /// <returns></returns>
        public abstract WcfClientBase<T> CreateClient();

        /// <summary>
        /// Base Constructor
        /// </summary>
        /// <param name="IP">The IP the serv</param>
        public ProxyManager(string IP)
        {
            _IP = IP;
        }

        public void CallMethod(Client client, Action<WcfClientBase<T>> distantCallAction, Action localAction)
        {
            if (string.IsNullOrEmpty(_IP) || IsLocal(_IP))
            {
                s_logger.InfoFormat("Calling method on local RAS");
                localAction();                
                return;
            }

            var w_connectedStatus = false;
            // An existing entry for this IP, session and client skips the authentication round
            // trip.
            if (!ConnectedClientRASContext.IsConnected(_IP, client.SessionID, client.Identifier))
            {
                try
                {
                    using (var w_connectClient = new AuthentificationClient(Environment.API_FRONTAL_AUTHENTICATION_END_POINT))
                    {
                        // The IP is set before InitService, the same order used for the distant
                        // client below.
                        w_connectClient.EndPointIpAddress = _IP;
                        w_connectClient.InitService();
                        IAuthentification w_distantCon = w_connectClient.Contract;
                        var response = w_distantCon.Connect(new RequestConnect(client.Identifier)
                        {
                            ClientAddress = client.ClientAddress,
                            Client = new Dto.ClientDto(client.Identifier, client.SessionID),
                        });
                        if (response.Result.Success)
                        {
                            // The entry is stored under the session id and identifier returned in
                            // the response, not the ones that were sent.
                            ConnectedClientRASContext.SetConnectedRAS(_IP, response.Client.SessionID, response.Client.Identifier);
                            w_connectedStatus = true;
                        }
                    }                    
                }
                catch(Exception e)
                {
                    // A failed login is logged and reaches the caller, whose result then carries
                    // the error.
                    s_logger.ErrorFormat("Unable to Add the RAS with IP {0} in the table of connected RAS. Error : {1}", _IP, e.ToString());
                    throw;
                }
            }
            else
                w_connectedStatus = true;

            // A connect that returns an unsuccessful result throws nothing: the flag stays false
            // and neither action runs.
            if (w_connectedStatus)
            {
                s_logger.InfoFormat("Trying to call method on distant RAS, IP {0}", _IP);
                // The client is disposed when the using block ends, right after distantCallAction
                // returns, so the action must not keep a reference to it.
                using (WcfClientBase<T> w_distantClient = CreateClient())
                {
                    if (w_distantClient != null)
                    {
                        w_distantClient.EndPointIpAddress = _IP;
                        w_distantClient.InitService();
                        distantCallAction(w_distantClient);
                        return;
                    }
                }
                // Reached only when CreateClient returned null; the call is then skipped and only
                // this warning is logged.
                s_logger.WarnFormat("Distant Method not called because the client was not initialized");
            }
        }
    }
}
