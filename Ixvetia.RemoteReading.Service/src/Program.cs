/*
 * Hosts Application with Topshelf, which starts it and later stops it under the service name set
 * below.
 */
using Topshelf;

namespace Ixvetia.RemoteReading.Service
{
    /// <summary>
    /// Runs the remote-reading API as the other services run: started, then stopped on Ctrl+C.
    /// </summary>
    internal class Program
    {
        private static void Main(string[] args)
        {
            var exitCode = HostFactory.Run(configurator =>
            {
                configurator.Service<Application>(service =>
                {
                    service.ConstructUsing(settings => new Application());
                    service.WhenStarted(application => application.Start());
                    service.WhenStopped(application => application.Stop());
                });
                configurator.SetServiceName("Ixvetia.RAS.RemoteReading");
                configurator.SetDisplayName("Ixvetia RAS Remote Reading");
            });
            // Topshelf's exit code enum is cast to an int and becomes the process exit code.
            System.Environment.ExitCode = (int)exitCode;
        }
    }
}
