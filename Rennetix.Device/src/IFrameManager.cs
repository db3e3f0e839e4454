/*
 * Contract for finding the service names that belong to a frame.
 */
using System.Collections.Generic;

namespace Rennetix.Device
{
    public interface IFrameManager
    {
        List<string> FindServices(string frameName);
    }
}
