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
    internal class IsomIOStatesStrategy : IValueStrategy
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
                // compute condition mask
                var numberValue = serviceList[0].GetServiceValue(param);
                // get assignment
                var assignmentValue = serviceList[1].GetServiceValue(param);
                // get polarity
                var polarityValue = serviceList[2].GetServiceValue(param);
                // get global mask
                var maskValue = serviceList[3].GetServiceValue(param);
                // get high alarm mask
                var highMaskValue = serviceList[4].GetServiceValue(param);
                // Get state name (optional)
                var stateNameValue = serviceList.Count() > 5 ? serviceList[5].GetServiceValue(param) : null;
                // Indexed by state position, so only four states can carry an assignment; a fifth
                // state would read past this array.
                var assignment = new[] { assignmentValue, polarityValue, maskValue, highMaskValue };
                (valueToUpdate as CStates).States.Clear();
                // The first service must return a value list: count, available mask, current mask
                // and polarity mask, then optional per-state entries from index 4.
                var values = ((CValueList)numberValue).ValueList;
                var states = int.Parse(values[0].Value);
                // Masks are hex with a two-character prefix, so "0x0B" gives 11, i.e. states 1, 2
                // and 4 available.
                var availableIOs = int.Parse(values[1].Value.Substring(2), NumberStyles.AllowHexSpecifier);
                var current = int.Parse(values[2].Value.Substring(2), NumberStyles.AllowHexSpecifier);
                var masque = int.Parse(values[3].Value.Substring(2), NumberStyles.AllowHexSpecifier);

                // State i uses bit i of each mask; the masks shift right together at the end of
                // each pass so bit 0 always belongs to the current state.
                for (int i = 0; i < states; ++i)
                {
                    (valueToUpdate as CStates).States.Add(new CState
                    {
                        Available = (availableIOs & 0x1) == 0x1,
                        CurrentState = (current & 0x1) == (masque & 0x1) ? (int)StateValues.State0 : (int)StateValues.State1,
                        StateID = (i + 1).ToString(),
                        InitialState = masque & 1,
                        Assignment = int.Parse(assignment[i]?.Value),
                        StateActivity = (current & 0x1),
                        ServiceName = values.Count() > 4 + i ? values[4+i].ServiceName : "",
                    });

                    availableIOs >>= 1;
                    masque >>= 1;
                    current >>= 1;
                }

                // Timestamp and unit are taken from the first service only.
                valueToUpdate.LastUpdateDate = numberValue.LastUpdateDate;
                valueToUpdate.DefaultUnit = numberValue.DefaultUnit;
            }
        }

    }
}
