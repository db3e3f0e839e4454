/*
 * Read command that carries only the service, with no value.
 */
using Rennetix.Modules;

namespace Rennetix.Device
{
    public class TransCmdRead:TransCmd
    {
        public TransCmdRead(IService service_cfg)
            : base(service_cfg)
        {
        }
    }
}
