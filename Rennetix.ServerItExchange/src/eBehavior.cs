/*
 * Flags enum in which Both combines Historical and RealTime, so bitwise tests detect either.
 */
using System;   

namespace Rennetix.ServerItExchange 
{
    [Flags]
    public enum eBehavior
    {
        None = 0,
        Historical = 1,
        RealTime = 2,
        Both = Historical | RealTime
    };
}
