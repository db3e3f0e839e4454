using Rennetix.Services;

namespace Rennetix.Modules.Cache
{
    /// <summary>
    /// Last values of the services, updated by the devices and read by the clients.
    /// </summary>
    public interface ICache : IModule
    {
        void UpdateService(string device_name, string serviceName, object new_value, object cacheParam = null);
        CValue ReadService(string device_name, string serviceName, object param);
        event ServiceUpdatedEvt ServiceUpdatedEvt;
    }
}
