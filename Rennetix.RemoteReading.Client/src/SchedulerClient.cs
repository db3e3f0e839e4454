/*
 * Client for the IScheduler contract, built on WcfClientBase and given an endpoint name by its
 * constructors.
 */
using Rennetix.WCFClient.Base;
using Ixvetia.RemoteReading.Contract;

namespace Rennetix.RemoteReading.Client
{
    public class SchedulerClient : WcfClientBase<IScheduler>
    {
        public SchedulerClient(string endpointName)
            : base(endpointName)
        {   }

        /// <summary>
        /// Uses "SchedulerEndPoint" as the default name.
        /// </summary>
        public SchedulerClient() : this("SchedulerEndPoint")
        {   }
    }
}
