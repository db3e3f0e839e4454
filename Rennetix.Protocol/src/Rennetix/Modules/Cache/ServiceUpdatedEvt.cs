namespace Rennetix.Modules.Cache
{
    /// <summary>
    /// Raised when the cache has updated a service.
    /// </summary>
    public delegate void ServiceUpdatedEvt(IService service);
}
