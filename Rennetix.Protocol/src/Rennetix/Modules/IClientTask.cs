namespace Rennetix.Modules
{
    /// <summary>
    /// A module that keeps client registrations.
    /// </summary>
    public interface IClientTask
    {
        void UnRegisterClient(object client);
    }
}
