using Ixvetia.RemoteReading.Contract;
using Ixvetia.RemoteReading.ServiceMQTT;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.ConfigBothSidesItf;
using Rennetix.ScheduleWCFSidesItf;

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
            // Mono finds a configured client endpoint's contract by scanning the loaded assemblies in
            // load order and fails on Rennetix.Base (its WPF types do not load here): the contracts
            // of the clients are loaded first, so the scan meets them before it.
            var clientContracts = new[] { typeof(IConfig), typeof(IScheduleEx1), typeof(IConcWCFServiceEx1), typeof(IAuthentification) };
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
