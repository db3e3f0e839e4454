/*
 * Opens and closes the four WCF service hosts of the remote reading API: authentication, device
 * management, scheduler and device service. Start creates a host for each service type in turn and
 * keeps the host in a field. Stop then closes the four in the same order. A host that fails to
 * open is closed, logged and stored as null, which Stop skips, so one failing service does not
 * prevent the others from running.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using Ixvetia.RemoteReading.Message;
using log4net;
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.RemoteReading.Dto;

namespace Ixvetia.RemoteReading.Service
{
    public class ServiceManager
    {
        static ILog s_logger = LogManager.GetLogger(typeof (ServiceManager));
        private ServiceHost _authentificationService;
        private ServiceHost _deviceManagementService;
        private ServiceHost _schedulerService;
        private ServiceHost _deviceServiceService;

        public void Start()
        {
            Environment.LoggerSupervisor.Info("Start remote reading API services");
            _authentificationService = StartService<AuthentificationService>();
            _deviceManagementService = StartService<DeviceManagementService>();
            _schedulerService = StartService<SchedulerService>();
            _deviceServiceService = StartService<DeviceServiceService>();
           
        }

        public void Stop()
        {
            Environment.LoggerSupervisor.Info("Stop remote reading API services");
            StopService(_authentificationService);
            StopService(_deviceManagementService);
            StopService(_schedulerService);
            StopService(_deviceServiceService);
        }

        private ServiceHost StartService<T>()
        {
            ServiceHost host = null;
            try
            {
                // ServiceHost built from a type takes its endpoints and bindings from the
                // application configuration for that service type.
                host = new ServiceHost(typeof (T));
                host.Open();

                Environment.LoggerSupervisor.Info(String.Format("{0} service started", typeof(T).Name));
                // After a successful Open, each listener URI is logged at debug level to show
                // where the service is reachable.
                host.ChannelDispatchers.ForEach(channel => 
                        {
                            s_logger.Debug(channel.Listener.Uri);
                        });
            }
            catch (Exception e)
            {
                Environment.LoggerSupervisor.Error(String.Format("Unable to start the service {0}", typeof (T).Name), e);

                // Any error from Close is swallowed, including the case where construction failed
                // and host is still null. The error that gets logged is therefore the original
                // failure.
                try
                {
                    host.Close();
                }catch{}

                host = null;
            }
            return host;
        }

        private void StopService(ServiceHost service)
        {
            if (service == null)
            {
                return;
            }

            try
            {
                // Hosts already closed are skipped. An error raised by Close is caught and logged,
                // so the remaining services are still stopped.
                if (service.State != CommunicationState.Closed)
                {
                    service.Close();
                    Environment.LoggerSupervisor.Info(String.Format("{0} service stopped", service.Description.ServiceType.Name));
                }
            }
            catch (Exception e)
            {
                Environment.LoggerSupervisor.Error(String.Format("Unable to stop the service {0}",
                                                                 service.Description.ServiceType.Name), e);
            }
        }
    }
}
