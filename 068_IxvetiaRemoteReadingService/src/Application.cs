using Ixvetia.RemoteReading.ServiceMQTT;

namespace Ixvetia.RemoteReading.Service
{
    /// <summary>
    /// Opens the four API services, runs a pending device-alarm update and starts the MQTT side
    /// that hands the bus requests to the API; stops them in the reverse order.
    /// </summary>
    public class Application
    {
        private readonly ServiceManager _serviceManager = new ServiceManager();
        private readonly UpdateManager _updateManager = new UpdateManager();

        public void Start()
        {
            _serviceManager.Start();
            _updateManager.Start();
            ServiceManagerMQTT.Instance.Start();
        }

        public void Stop()
        {
            ServiceManagerMQTT.Instance.Stop();
            _updateManager.Stop();
            _serviceManager.Stop();
        }
    }
}
