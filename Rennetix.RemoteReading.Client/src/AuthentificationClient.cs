/*
 * Client for the IAuthentification contract, built on WcfClientBase and given an endpoint name by
 * its constructors.
 */
using Rennetix.WCFClient.Base;
using Ixvetia.RemoteReading.Contract;

namespace Rennetix.RemoteReading.Client
{
    public class AuthentificationClient : WcfClientBase<IAuthentification>
    {
        public AuthentificationClient(string endpointName)
            : base(endpointName)
        {   }

        /// <summary>
        /// With no argument, it passes the fixed name "AuthentificationEndPoint" on through the
        /// string constructor.
        /// </summary>
        public AuthentificationClient() : this("AuthentificationEndPoint")
        {   }
    }
}
