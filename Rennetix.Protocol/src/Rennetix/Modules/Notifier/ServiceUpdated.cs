using System.Collections.Generic;
using Rennetix.Services;

namespace Rennetix.Modules.Notifier
{
    /// <summary>
    /// A service value to send to the given clients.
    /// </summary>
    public delegate void ServiceUpdated(string deviceName, string serviceName, CValue newValue, List<object> clients);
}
