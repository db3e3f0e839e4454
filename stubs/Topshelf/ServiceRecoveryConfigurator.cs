// Stand-in for Topshelf's recovery options: a console run has no service manager to restart it,
// so the options are only taken.
namespace Topshelf
{
    public class ServiceRecoveryConfigurator
    {
        public ServiceRecoveryConfigurator RestartService(int delayInMinutes)
        {
            return this;
        }

        public ServiceRecoveryConfigurator OnCrashOnly()
        {
            return this;
        }

        public ServiceRecoveryConfigurator SetResetPeriod(int days)
        {
            return this;
        }
    }
}
