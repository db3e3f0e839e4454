// Stand-in for Topshelf's host settings, handed to the service factory.
namespace Topshelf.Runtime
{
    public class HostSettings
    {
    }
}
