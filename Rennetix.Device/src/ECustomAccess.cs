using Rennetix.Protocol;

namespace Rennetix.Device
{
    /// <summary>
    /// Access masks of services that clients may write (see ServiceCfg.ACCESS_R and ACCESS_W).
    /// </summary>
    public static class ECustomAccess
    {
        public const int WClient = ServiceCfg.ACCESS_W;
        public const int RWClient = ServiceCfg.ACCESS_R | ServiceCfg.ACCESS_W;
    }
}
