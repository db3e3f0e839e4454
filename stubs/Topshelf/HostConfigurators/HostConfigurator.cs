// Stand-in for Topshelf's host configurator: takes the service and its names, then runs it in the
// console: construct, start, wait for Ctrl+C or SIGTERM, stop.
using System;
using Topshelf.Runtime;
using Topshelf.ServiceConfigurators;

namespace Topshelf.HostConfigurators
{
    public class HostConfigurator
    {
        private readonly HostSettings _settings = new HostSettings();
        private Func<TopshelfExitCode> _run;
        private string _serviceName;
        private string _displayName;

        public void Service<T>(Action<ServiceConfigurator<T>> configure) where T : class
        {
            var service = new ServiceConfigurator<T>();
            configure(service);
            _run = () => Run(service);
        }

        /// <summary>
        /// Ignored in this stub; Topshelf uses the account setting when it installs the Windows
        /// service.
        /// </summary>
        public void RunAsLocalSystem()
        {
        }

        public void SetServiceName(string name)
        {
            _serviceName = name;
        }

        public void SetDisplayName(string name)
        {
            _displayName = name;
        }

        /// <summary>
        /// Ignored in this stub; Topshelf keeps the description for the installed service.
        /// </summary>
        public void SetDescription(string description)
        {
        }

        /// <summary>
        /// Ignored in this stub; Topshelf sets the installed service to start automatically.
        /// </summary>
        public void StartAutomatically()
        {
        }

        public void EnableServiceRecovery(Action<ServiceRecoveryConfigurator> configure)
        {
            configure(new ServiceRecoveryConfigurator());
        }

        internal TopshelfExitCode Run()
        {
            return _run == null ? TopshelfExitCode.ServiceNotConfigured : _run();
        }

        private TopshelfExitCode Run<T>(ServiceConfigurator<T> service) where T : class
        {
            T instance;
            try
            {
                instance = service.Factory(_settings);
                service.Start?.Invoke(instance);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("{0}: start failed: {1}", _serviceName, e);
                return TopshelfExitCode.StartServiceFailed;
            }
            Console.WriteLine("{0} running, press Ctrl+C to stop.", _displayName ?? _serviceName);
            ShutdownSignal.Wait();
            try
            {
                service.Stop?.Invoke(instance);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("{0}: stop failed: {1}", _serviceName, e);
                return TopshelfExitCode.StopServiceFailed;
            }
            return TopshelfExitCode.Ok;
        }
    }
}
