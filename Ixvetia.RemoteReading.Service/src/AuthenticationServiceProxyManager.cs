/*
 * Supplies ProxyManager with an authentication client built from the frontal authentication
 * endpoint. ProxyManager.CallMethod then points that client at the target IP before it uses the
 * contract.
 */
using Ixvetia.RemoteReading.Contract;
using Rennetix.WCFClient.Base;
using Ixvetia.RemoteReading.Client;
using log4net;
using System;
using System.ServiceModel;

namespace Ixvetia.RemoteReading.Service
{
    public class AuthenticationServiceProxyManager : ProxyManager<IAuthentification>
    {
        public AuthenticationServiceProxyManager(string ip) : base(ip)
        {
        }

        public override WcfClientBase<IAuthentification> CreateClient()
        {
            return new AuthentificationClient(Environment.API_FRONTAL_AUTHENTICATION_END_POINT);
        }
    }    
}
