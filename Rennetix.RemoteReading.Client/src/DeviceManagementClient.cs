/*
 * Client for the IDeviceManagement contract, built on WcfClientBase and given an endpoint name by
 * its constructors.
 */
using Rennetix.WCFClient.Base;
using Ixvetia.RemoteReading.Contract;

namespace Rennetix.RemoteReading.Client
{
    public class DeviceManagementClient : WcfClientBase<IDeviceManagement>
    {
        public DeviceManagementClient(string endpointName)
            : base(endpointName)
        {
        }

        /// <summary>
        /// With no argument, it chains to the string constructor with "DeviceManagementEndPoint".
        /// </summary>
        public DeviceManagementClient() : this("DeviceManagementEndPoint")
        {   }
    }
}
