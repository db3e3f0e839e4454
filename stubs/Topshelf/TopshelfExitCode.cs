// Stand-in for Topshelf's exit code: the result of a console run, an int-backed enum.
namespace Topshelf
{
    public enum TopshelfExitCode
    {
        Ok = 0,
        StartServiceFailed = 1,
        StopServiceFailed = 2,
        ServiceNotConfigured = 3
    }
}
