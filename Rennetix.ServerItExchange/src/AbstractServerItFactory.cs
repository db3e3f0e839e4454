/*
 * Resolves a service name to an action configuration in two steps. CreateActionConfig turns the
 * name into a System.Type through Toolbox, then passes that type, the name and the optional action
 * type to the subclass's CreateFromServiceType. Its result is returned as is, null included.
 */
using System;
using log4net;
using Rennetix.ServerItExchange;


namespace Rennetix.ServerItExchange
{
    public abstract class AbstractServerItFactory
    {
        protected ILog s_logger = log4net.LogManager.GetLogger(typeof(AbstractServerItFactory));

        protected abstract ActionConfigServerItBase CreateFromServiceType(System.Type serviceType, string serviceName, string actionType);

        public virtual ActionConfigServerItBase CreateActionConfig( String serviceName, string actionType = null )
        {

            ActionConfigServerItBase actionConfig = null;
            System.Type serviceType = Toolbox.CreateServiceTypeFromServiceName(serviceName);

            actionConfig = CreateFromServiceType(serviceType, serviceName, actionType);

            return actionConfig;
        }

     
 

    }
}
