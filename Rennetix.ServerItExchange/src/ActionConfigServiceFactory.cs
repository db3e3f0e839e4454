/*
 * Chooses the action configuration class for a service. The CustomVariable action type wins
 * outright, a resolved service type is matched against service interfaces in a fixed order, and a
 * null type falls back to checks on the service name. Every path returns a new object, with
 * ActionConfigServerItInstantaneousVar as the default, so this factory never returns null.
 */
using System;
using log4net;
using Rennetix.ServerItExchange;


namespace Rennetix.ServerItExchange
{
    public class ActionConfigServiceFactory : AbstractServerItFactory
    {
        //service name to retrieve as action type 
        public const string CustomVariableActionType = "CustomVariable";
        //action type of a Modbus read of a generic read-protocol service
        public const string ModbusActionType = "MODBUS";

        protected override ActionConfigServerItBase CreateFromServiceType(System.Type serviceType, string serviceName, string actionType)
        {
            // Checked before the type, so a CustomVariable request gets an instantaneous
            // configuration whatever the service implements, even when its type is null.
            if (actionType == CustomVariableActionType)
            {
                return new ActionConfigServerItInstantaneousVar();
            }
            else
            {
                if (serviceType != null)
                {
                    // Matched by exact full name, not by assignability: only
                    // IInputMeterValuesHistory itself qualifies, and a type that merely extends it
                    // goes on to the later tests, IHistory among them.
                    if (typeof(Rennetix.Services.Energy.IInputMeterValuesHistory).FullName == serviceType.FullName)
                    {
                        return new ActionConfigServerItHistoricalMeterVar();
                    }
                    else if (typeof(Rennetix.Services.Alarm.IChannelBasicAlarms).IsAssignableFrom(serviceType))
                    {
                        // The first match wins; since this test comes before the history and basic
                        // alarm tests, a type that also implements IBasicAlarms or
                        // IBasicAlarmsHistory still ends here.
                        return new ActionConfigServerItChannelAlarmsVar();
                    }
                    else if (typeof(Rennetix.Services.Alarm.IBasicAlarmsHistory).IsAssignableFrom(serviceType))
                    {
                        return new ActionConfigServerItAlarmsHistoryVar();
                    }
                    else if (typeof(Rennetix.Services.Alarm.IBasicAlarms).IsAssignableFrom(serviceType))
                    {
                        return new ActionConfigServerItAlarmsVar();
                    }
                    else if (typeof(Rennetix.Services.IMeters).IsAssignableFrom(serviceType))
                    {
                        // IMeters is tested before IAnalogicMeters, so a type implementing both
                        // gets the plain array configuration.
                        return new ActionConfigServerItArrayVar();
                    }
                    else if (typeof(Rennetix.Services.IAnalogicMeters).IsAssignableFrom(serviceType))
                    {
                        return new ActionConfigServerItAnalogicArrayVar();
                    }
                    else if (typeof(Rennetix.Services.States.IOutputStates).IsAssignableFrom(serviceType))
                    {
                        // IOutputStates is tested before IStates, so an output-state service never
                        // reaches the generic states configuration.
                        return new ActionConfigServerItOutputStatesVar();
                    }
                    else if (typeof(Rennetix.Services.IStates).IsAssignableFrom(serviceType))
                    {
                        return new ActionConfigServerItStatesVar();
                    }
                    else if (typeof(Rennetix.Services.Diagnostic.IDiagPolling).IsAssignableFrom(serviceType))
                    {
                        // IDiagPolling services get the communication-alarm configuration, the
                        // action type ActionCodeServerItCommunicationAlarm reports.
                        return new ActionConfigServerItCommunicationAlarmVar();
                    }
                    else if (typeof(Rennetix.Services.Generic.IReadProtocol).IsAssignableFrom(serviceType))
                    {
                        // Plain string equality: only exactly MODBUS selects the Modbus
                        // configuration; null, lower case or any other text gives the SNMP one.
                        if (actionType == ModbusActionType)
                        {
                            return new ActionConfigServerItGenericMODBUSValue();
                        }
                        else
                        {
                            return new ActionConfigServerItGenericSNMPValue();
                        }
                    }                    
                    else if (typeof(Rennetix.Services.IValueList).IsAssignableFrom(serviceType))
                    {
                        return new ActionConfigServerItValueListVar();
                    }
                    else if (typeof(Rennetix.Services.ITempratures).IsAssignableFrom(serviceType))
                    {
                        return new ActionConfigServerItTempratureArrayVar();
                    }
                    else if (typeof(Rennetix.Services.IHistory).IsAssignableFrom(serviceType))
                    {
                        // IHistory is tested last among the interfaces, so any more specific match
                        // above takes precedence over it.
                        return new ActionConfigServerItHistoricalVar();
                    }
                    else
                    {
                        // A resolved type that matches none of the interfaces falls back to an
                        // instantaneous value.
                        return new ActionConfigServerItInstantaneousVar();
                    }
                }
                else
                {                    
                    // With no service type the name decides; each CanHandleService is asked in
                    // this order and the first that accepts the name wins.
                    if (ActionConfigAlarmStatus.CanHandleService(serviceName))
                    {
                        return new ActionConfigAlarmStatus();
                    }
                    else if (ActionConfigServerItStatesVar.CanHandleService(serviceName))
                    {
                        return new ActionConfigServerItStatesVar();
                    }
                    else if (ActionConfigServerItAnalogicArrayVar.CanHandleService(serviceName))
                    {
                        return new ActionConfigServerItAnalogicArrayVar();
                    }
                    else if (ActionConfigServerItAlarmsVar.CanHandleService(serviceName))
                    {
                        return new ActionConfigServerItAlarmsVar();
                    }
                    else if (ActionConfigServerItTempratureArrayVar.CanHandleService(serviceName))
                    {
                        return new ActionConfigServerItTempratureArrayVar();
                    }

                    // Names that none of the checks accept also get the instantaneous
                    // configuration, so this branch returns null in no case.
                    return new ActionConfigServerItInstantaneousVar();
                }
            }
        }
    }
}
