/*
 * Holds a service name, a property name taken from the detailName argument, and an optional scale
 * service name that defaults to null.
 */
namespace Rennetix.ServerItExchange.ServiceAlarmStatus
{
    class ServiceDetailMapper
    {
        public ServiceDetailMapper(string serviceName, string detailName, string scaleServiceName=null)
        {
            ServiceName = serviceName;
            PropetyName = detailName;
            ScaleServiceName = scaleServiceName;
        }

        public string ServiceName { get; set; }
        public string PropetyName { get; set; }

        public string ScaleServiceName { get; set; }

    }
}
