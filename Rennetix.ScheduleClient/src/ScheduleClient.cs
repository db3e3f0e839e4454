/*
 * A client for the ISchedule contract that adds no members of its own; each constructor only
 * forwards an endpoint name to WcfClientBase.
 */
using Rennetix.WCFClient.Base;
using Rennetix.ScheduleWCFSidesItf;

namespace Rennetix.ScheduleClient
{
    /// <summary>
    /// 排程连接服务端对象
    /// </summary>
    public class ScheduleClient : WcfClientBase<ISchedule>
    {
        /// <summary>
        /// Takes the endpoint name from the caller and also passes a config path.
        /// </summary>
        public ScheduleClient(string endPoint, string configPath)
            : base(endPoint, configPath)
        {
        }

        /// <summary>
        /// 默认使用配置中名为ScheduleClientEndPoint的EndPoint配置
        /// </summary>
        public ScheduleClient()
            : base("ScheduleClientEndPoint")
        {
        }
    }
}
