/*
 * Installs the schema resources, then hands the process to Topshelf, which builds one Application
 * and calls its Start and Stop as the service starts and stops. Topshelf's result becomes the
 * process exit code.
 */
using log4net;
using Topshelf;
using Topshelf.Runtime;
using Topshelf.ServiceConfigurators;

namespace Rennetix.ConfigHostAsExe
{
    class Program
    {
        private static readonly ILog s_logger = LogManager.GetLogger(typeof(Program));

        static void Main(string[] args)
        {
            // Mono's System.Data.Entity lacks its schema resources; the Config database's model needs them.
            EdmSchemas.EdmSchemaResources.Install();

            var returnCode = HostFactory.Run(configurator =>
            {
                configurator.Service<Application>(service =>
                {
                    service.ConstructUsing(settings => new Application());
                    service.WhenStarted(tc => tc.Start());
                    service.WhenStopped(tc => tc.Stop());
                });

                configurator.RunAsLocalSystem();

                configurator.SetServiceName("Ixvetia.RAS.Config");
                configurator.SetDisplayName("Ixvetia RAS Config");
                configurator.SetDescription($"Ixvetia RAS Configuration Service {System.Reflection.Assembly.GetExecutingAssembly().GetName().Version}");
                configurator.StartAutomatically();

                // Each of the three failures restarts the service with no delay; recovery acts
                // only on a crash, and the failure count resets after the period set here.
                configurator.EnableServiceRecovery(r =>
                {
                    r.RestartService(0);
                    r.RestartService(0);
                    r.RestartService(0);
                    r.OnCrashOnly();
                    r.SetResetPeriod(7);
                });
            });
            // A failed start inside Application exits directly with its own code and never reaches
            // this line.
            int exitCode = (int)returnCode;
            System.Environment.ExitCode = exitCode;
        }
    }
}
