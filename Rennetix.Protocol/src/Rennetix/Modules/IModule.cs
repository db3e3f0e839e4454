namespace Rennetix.Modules
{
    /// <summary>
    /// Life cycle of a module of the concentrator.
    /// </summary>
    public interface IModule
    {
        void BeforeStart();
        void AfterStart();
        void BeforeStop();
        void AfterStop();
        void OnDeviceAdded(string deviceName);
        void OnDeviceRemoved(string deviceName);
    }
}
