using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rennetix.Services;

namespace Rennetix.Protocol
{
    /// <summary>
    /// This class is used to create and set the value of a state reading services.
    /// </summary>
    /// <remarks>
    /// <para>This class is a strategy that is called only by the ComplexService. </para>
    /// <para>In this class the configuration of the read service is done in a specific way : 
    /// the MainServiceCfg corresponds to a service to read named "Condition"
    /// and the data structure associated is a word.
    /// A second service to read is then defined as a subservice. It is called AdditionalServices.
    /// This subservice is used to determine the polarity of each condition.
    /// The result of the 2 services polled will be the returned value of this service. 
    /// The polarity is used afterward to compute the status of the condition.</para>
    /// </remarks>
    internal class IOStatesStrategy : IValueStrategy
    {
        /// <summary>
        /// Creates a default value of the service.
        /// </summary>
        /// <param name="cfg">The service configuration to create.</param>
        /// <param name="serviceList">The service list to use to create the service.</param>
        /// <returns>The default Value</returns>
        public CValue CreateValue(Rennetix.Modules.IServiceCfg cfg, List<Rennetix.Modules.IService> serviceList)
        {
            return new CStates();
        }
        /// <summary>
        /// Sets the value to the value to update.
        /// </summary>
        /// <param name="valueToUpdate">The value to update.</param>
        /// <param name="serviceList">The list of service to used to created the value.</param>
        /// <param name="param">The parameter of the UnderlyingDevice to read the services.</param>
        public void SetValue(CValue valueToUpdate, List<Rennetix.Modules.IService> serviceList, object param)
        {
            // A null or empty service list leaves the previous states untouched.
            if (serviceList != null && serviceList.Count() > 0)
            {                                
                var numberValue = serviceList[0].GetServiceValue(param);

                (valueToUpdate as CStates).States.Clear();
                // Layout of the list: [0] state count in decimal, [1] available mask, [2] current
                // mask, [3] polarity mask, then one function code per state from index 4.
                var values = ((CValueList)numberValue).ValueList;
                var states = int.Parse(values[0].Value);
                // Hex with a two-character prefix: "0x03" gives 3, so the first two states use
                // polarity 1.
                var masque = int.Parse(values[3].Value.Substring(2), NumberStyles.AllowHexSpecifier);

                var availableIOs = int.Parse(values[1].Value.Substring(2), NumberStyles.AllowHexSpecifier);
                var current = int.Parse(values[2].Value.Substring(2), NumberStyles.AllowHexSpecifier);
                // Bit i of each mask belongs to state i; all three masks shift together so they
                // stay aligned.
                for (int i = 0; i < states; ++i)
                {
                    (valueToUpdate as CStates).States.Add(new CState
                    {
                        Available = (availableIOs & 0x1) == 0x1,
                        CurrentState = (current & 0x1) == (masque & 0x1) ? (int)StateValues.State0 : (int)StateValues.State1,
                        StateID = (i + 1).ToString(),
                        InitialState = masque & 1,
                        Assignment = values.Count() > 4 + i ? (int)MapIOFunction(int.Parse(values[4 + i]?.Value)) : -1,
                        StateActivity = (current & 0x1),
                        ServiceName = values.Count() > 4 + i ? values[4 + i].ServiceName : "",
                    });

                    availableIOs >>= 1;
                    masque >>= 1;
                    current >>= 1;
                }

                valueToUpdate.LastUpdateDate = numberValue.LastUpdateDate;
                valueToUpdate.DefaultUnit = numberValue.DefaultUnit;
            }
        }


        /// <summary>
        /// Maps the device function code 0 to 7 onto InputOutputFunction; any other code becomes
        /// InvalidValue.
        /// </summary>
        private InputOutputFunction MapIOFunction(int value)
        {
            switch (value)
            {
                case 0: return InputOutputFunction.BreakerCommand; //0 = Breaker command
                case 1: return InputOutputFunction.CircuitBreakerStatus; //1 = Breaker status
                case 2: return InputOutputFunction.TripCircuitSupervision;     // 2 = TCS
                case 3: return InputOutputFunction.ErrorCircuitBreaker;  //3 = Error CB/CT/TCS   
                case 4: return InputOutputFunction.MaintenanceRequired; //4 = (User defined 1) Maintenance required
                case 5: return InputOutputFunction.FireAlarm; //5 = (user defined 2) Fire alarm (for example)
                case 6: return InputOutputFunction.CloseCommand; // 6 = forced ON OFF (close command)               
                case 7: return InputOutputFunction.Undefined; //7 = (user defined 4)
                default: return InputOutputFunction.InvalidValue;
            }
        }        
    }
}
