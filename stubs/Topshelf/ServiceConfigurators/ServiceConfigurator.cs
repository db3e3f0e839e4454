// Stand-in for Topshelf's service configurator: how to construct, start and stop the service class.
using System;
using Topshelf.Runtime;

namespace Topshelf.ServiceConfigurators
{
    public class ServiceConfigurator<T> where T : class
    {
        internal Func<HostSettings, T> Factory { get; private set; }

        internal Action<T> Start { get; private set; }

        internal Action<T> Stop { get; private set; }

        public void ConstructUsing(Func<HostSettings, T> factory)
        {
            Factory = factory;
        }

        public void WhenStarted(Action<T> start)
        {
            Start = start;
        }

        public void WhenStopped(Action<T> stop)
        {
            Stop = stop;
        }
    }
}
