/*
 * Client for the IDeviceService contract; every constructor passes an endpoint name, and
 * optionally a config path, on to WcfClientBase.
 */
using Ixvetia.RemoteReading.Contract;
using System;

namespace Ixvetia.RemoteReading.Client
{
    public class DeviceServiceClient : Rennetix.WCFClient.Base.WcfClientBase<IDeviceService>
    {
        public DeviceServiceClient(string endpointName, string configPath) : base(endpointName, configPath)
        {

        }

        public DeviceServiceClient(String endpointName) : base(endpointName)
        {
        }

        /// <summary>
        /// Chains through the single-name constructor with a fixed endpoint name.
        /// </summary>
        public DeviceServiceClient() : this("DeviceServiceEndPoint")
        {

        }
    }
}
