/*
 * Turns a trigger model into a runtime trigger. Casting the model to dynamic makes overload choice
 * happen at run time on its actual type. A TriggerCron model gets a CronTrigger. Any other type
 * falls to the general overload, which logs an error and returns null.
 */
using log4net;
using Ixvetia.EnergyServer.Infrastructure.Trigger;
using Ixvetia.EnergyServer.Model;
using TriggerCron = Ixvetia.EnergyServer.Model.TriggerCron;
using model = Ixvetia.EnergyServer.Model;

namespace Ixvetia.EnergyServer.Infrastructure.Trigger
{
    public static class TriggerFactory
    {
        private static ILog _logger = LogManager.GetLogger(typeof(TriggerFactory));

        public static ITrigger CreateTrigger(model.Trigger triggerModel)
        {
            // Without the dynamic cast, the compiler would always bind the model.Trigger overload
            // and every call would return null.
            dynamic newTrigger = CreateTriggerDynamicaly((dynamic)triggerModel);
            return newTrigger;
        }

        private static ITrigger CreateTriggerDynamicaly(model.Trigger triggerModel)
        {
            _logger.ErrorFormat(@"Unable to create a trigger for the type '{0}'", triggerModel.GetType());
            return null;
        }

        private static ITrigger CreateTriggerDynamicaly(TriggerCron triggerModel)
        {
            return new CronTrigger(triggerModel);
        }
    }
}
