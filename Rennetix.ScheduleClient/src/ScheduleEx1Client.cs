/*
 * A client for the IScheduleEx1 contract that adds no members; its constructors differ only in
 * what they forward to WcfClientBase.
 */
using Rennetix.WCFClient.Base;
using Rennetix.ScheduleWCFSidesItf;

namespace Rennetix.ScheduleClient
{
    /// <summary>
    /// 排程连接服务端对象ScheduleEx1
    /// </summary>
    public class ScheduleEx1Client : WcfClientBase<IScheduleEx1>
    {
        /// <summary>
        /// 默认使用配置中名为ScheduleEx1ClientEndPoint的EndPoint配置
        /// </summary>
        public ScheduleEx1Client()
            : base("ScheduleEx1ClientEndPoint")
        {
        }

        /// <summary>
        /// Uses a caller-named endpoint instead of the default one, without a config path.
        /// </summary>
        public ScheduleEx1Client(string scheduleEndPointName)
            : base(scheduleEndPointName)
        { }

        /// <summary>
        /// Also forwards a config path with the endpoint name.
        /// </summary>
        public ScheduleEx1Client(string scheduleEndPointName, string configPath)
            : base(scheduleEndPointName, configPath)
        { }
    }
}
