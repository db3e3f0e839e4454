/*
 * Supplies ProxyManager with a scheduler client built from the frontal scheduler endpoint;
 * CallMethod sets its IP and initialises it before the remote call.
 */
namespace Ixvetia.RemoteReading.Service
{
    using Rennetix.WCFClient.Base;
    using Ixvetia.RemoteReading.Client;
    using Ixvetia.RemoteReading.Contract;

    public class SchedulerServiceProxyManager : ProxyManager<IScheduler>
    {
        public SchedulerServiceProxyManager(string ip) : base(ip)
        {
        }

        public override WcfClientBase<IScheduler> CreateClient()
        {
            return new SchedulerClient(Environment.API_FRONTAL_SCHEDULER_END_POINT);
        }
    }
}
