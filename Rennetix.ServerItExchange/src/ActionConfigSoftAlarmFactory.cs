/*
 * Picks a software-alarm configuration from the service type. Input states give a state alarm, and
 * IMax, IAvg or IMin give a threshold alarm. Meter, energy and temperature interfaces give a
 * differential alarm, and ILastEvents gives a generic SNMP alarm. Anything else, a null type
 * included, logs a warning with the service name and returns null, so callers must handle null.
 */
using System;
using log4net;
using Rennetix.ServerItExchange;
using Ixvetia.Framework.MQTT; 
using Ixvetia.Scheduler.MQTT.Message;



namespace Rennetix.ServerItExchange
{
    public class ActionConfigSoftAlarmFactory : AbstractServerItFactory
    {
        protected override ActionConfigServerItBase CreateFromServiceType(System.Type serviceType, string serviceName, string actionType)
        {
           ActionConfigServerItBase actionConfig=null;

            // Tests run in this order and the first match wins; IsAssignableFrom is false for a
            // null type, so a null type falls through every test.
            if (typeof(Rennetix.Services.States.IInputStates).IsAssignableFrom(serviceType))
            {                
                actionConfig = new ActionConfigServerItSoftStatesAlarmsVar();
            }
            else if (typeof(Rennetix.Services.IMax).IsAssignableFrom(serviceType) || typeof(Rennetix.Services.IAvg).IsAssignableFrom(serviceType) || typeof(Rennetix.Services.IMin).IsAssignableFrom(serviceType))
            {               
                actionConfig = new ActionConfigServerItSoftThresholdAlarmsVar();
            }
            else if (typeof(Rennetix.Services.IMeters).IsAssignableFrom(serviceType) || typeof(Rennetix.Services.IEa).IsAssignableFrom(serviceType)
                || typeof(Rennetix.Services.IEr).IsAssignableFrom(serviceType) || typeof(Rennetix.Services.IEs).IsAssignableFrom(serviceType) || typeof(Rennetix.Services.ITemprature).IsAssignableFrom(serviceType)
                || typeof(Rennetix.Services.ITempratures).IsAssignableFrom(serviceType))
            {                
                actionConfig = new ActionConfigServerItSoftDifferentialAlarmsVar();
            }
            else if ( typeof(Rennetix.Services.Events.ILastEvents).IsAssignableFrom(serviceType))
            {                
                actionConfig = new ActionConfigServerItGenericSNMPAlarm();
            }

            // Only a warning is produced here; the null still goes back to the caller of
            // CreateActionConfig.
            if (null == actionConfig)
            {
                s_logger.Warn(string.Format("Unable to find the Type of the service::ServiceName={0}", serviceName));               
            }

            return actionConfig;
        }
    }
}
