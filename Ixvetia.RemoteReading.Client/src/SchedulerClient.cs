/*
 * Client for the IScheduler contract; every constructor passes an endpoint name, and optionally a
 * config path, on to WcfClientBase.
 */
using Ixvetia.RemoteReading.Contract;
using System;

namespace Ixvetia.RemoteReading.Client
{
    public class SchedulerClient : Rennetix.WCFClient.Base.WcfClientBase<IScheduler>
    {
        public SchedulerClient(string endpointName, string configPath) : base(endpointName, configPath)
        {
        }

        public SchedulerClient(String endpointName) : base(endpointName)
        {
        }

        /// <summary>
        /// Chains through the single-name constructor with a fixed endpoint name.
        /// </summary>
        public SchedulerClient() : this("SchedulerEndPoint")
        {
        }
    }
}
