/*
 * Client for the IAuthentification contract; every constructor passes an endpoint name, and
 * optionally a config path, on to WcfClientBase.
 */
using Ixvetia.RemoteReading.Contract;
using System;

namespace Ixvetia.RemoteReading.Client
{
    public class AuthentificationClient : Rennetix.WCFClient.Base.WcfClientBase<IAuthentification>
    {
        public AuthentificationClient(string endpointName, string configPath) : base(endpointName, configPath)
        {
        }

        public AuthentificationClient(String endpointName) : base(endpointName)
        {
        }

        /// <summary>
        /// Chains through the single-name constructor with a fixed endpoint name.
        /// </summary>
        public AuthentificationClient() : this("AuthentificationEndPoint")
        {
        }
    }
}
