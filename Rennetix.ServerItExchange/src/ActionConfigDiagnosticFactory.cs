/*
 * Maps service types compatible with IDiagPolling to a new ActionConfigDiagnosticPollingServerIt;
 * every other type gives null.
 */
using System;
using log4net;
using Rennetix.ServerItExchange;


namespace Rennetix.ServerItExchange
{
    public class ActionConfigDiagnosticFactory : AbstractServerItFactory
    {

        protected override ActionConfigServerItBase CreateFromServiceType(System.Type serviceType, string serviceName, string actionType)
        {

            ActionConfigServerItBase actionConfig = null;
            // IsAssignableFrom returns false for a null type, so a service name that resolved to
            // null also yields null.
            if (typeof(Rennetix.Services.Diagnostic.IDiagPolling).IsAssignableFrom(serviceType))
            {
                actionConfig = new ActionConfigDiagnosticPollingServerIt();
            }

            return actionConfig;
        }

     
 

    }
}
