// Stand-in for Topshelf's HostFactory: builds the host from the configurator callback and runs the
// service in the console until Ctrl+C or SIGTERM.
using System;
using Topshelf.HostConfigurators;

namespace Topshelf
{
    public static class HostFactory
    {
        public static TopshelfExitCode Run(Action<HostConfigurator> configure)
        {
            var configurator = new HostConfigurator();
            configure(configurator);
            return configurator.Run();
        }
    }
}
