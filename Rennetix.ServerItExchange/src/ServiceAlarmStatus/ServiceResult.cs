/*
 * Pairs a service name with either a command result or an index, depending on the constructor
 * used; the property not set keeps its default, null or 0.
 */
using Rennetix.Services;

namespace Rennetix.ServerItExchange.ServiceAlarmStatus
{
    internal class ServiceResult
    {
        public ServiceResult(string service, ICmdResult result)
        {
            Service = service;
            Result = result;
        }

        public ServiceResult(string service, int index)
        {
            Service = service;
            Index = index;
        }

        public string Service { get; set; }
        public int Index { get; set; }
        public ICmdResult Result { get; set; }
    }
}
