/*
 * Client for the IDeviceManagement contract; every constructor passes an endpoint name, and
 * optionally a config path, on to WcfClientBase.
 */
using Ixvetia.RemoteReading.Contract;
using System;

namespace Ixvetia.RemoteReading.Client
{
    public class DeviceManagementClient : Rennetix.WCFClient.Base.WcfClientBase<IDeviceManagement>
    {
        public DeviceManagementClient(string endpointName, string configPath) : base(endpointName, configPath)
        {
        }

        public DeviceManagementClient(String endpointName) : base(endpointName)
        {
        }

        /// <summary>
        /// Chains through the single-name constructor with a fixed endpoint name.
        /// </summary>
        public DeviceManagementClient() : this("DeviceManagementEndPoint")
        {
        }
    }
}
