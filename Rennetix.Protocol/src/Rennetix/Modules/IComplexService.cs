namespace Rennetix.Modules
{
    /// <summary>
    /// A service made of sub services that can be added and removed by name.
    /// </summary>
    public interface IComplexService : IService
    {
        void AddSubService(string serviceName);
        void RemoveSubService(string serviceName);
    }
}
