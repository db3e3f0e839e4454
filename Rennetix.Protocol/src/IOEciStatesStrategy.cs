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
    internal class IOEciStatesStrategy : IValueStrategy
    {
        /// <summary>
        /// Creates a default value of the service.
        /// </summary>
        /// <param name="cfg">The service configuration to create.</param>
        /// <param name="serviceList">The service list to use to create the service.</param>
        /// <returns>The default Value</returns>
        public CValue CreateValue(Rennetix.Modules.IServiceCfg cfg, List<Rennetix.Modules.IService> serviceList)
        {
            // The returned value starts with an empty state list; SetValue fills it on each poll.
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
            if ((serviceList?.Any() ?? false))
            {
                var IOs = new CSectionContentInputsECI();
                var stateValue = valueToUpdate as CStates;
                // Cleared before rebuilding so states from the last poll never accumulate.
                stateValue.States.Clear();

                var aVal = serviceList[0].GetServiceValue(param) as CSectionContentInputsECI;
                var bValue = serviceList[1].GetServiceValue(param);
                // The status is read as hex after dropping a two-character prefix, so a value like
                // "0x05" yields 5, meaning inputs 1 and 3 are active.
                var myStatus = int.Parse(bValue?.Value.Substring(2), NumberStyles.HexNumber);                
                
                IOs.Inputs = aVal?.Inputs;
                // Iterates a copy of the inputs; bit 0 of the status belongs to the first input,
                // bit 1 to the second, and so on.
                foreach (var input in IOs.ReadOnlyInputs.ToList())
                {
                    // Only the lowest bit is used for the current input; the shift at the end of
                    // the loop brings the next input's bit down.
                    var activity = (IOStateActivity)(myStatus & 0x1);
                    stateValue.States.Add(new CState
                    {
                        Available = input.Mode == InputMode.LogicalInput,
                        CurrentState = ((input.Type == InputType.NO) && (activity == IOStateActivity.ACTIVATED))
                                       || ((input.Type == InputType.NC) && (activity == IOStateActivity.INACTIVATED))
                                           ? (int) StateValues.State0
                                           : (int) StateValues.State1,
                        StateID = (IOs.Inputs.IndexOf(input) + 1).ToString(),
                        InitialState = (int) input.Type,
                        StateActivity = (int) activity
                    });
                    myStatus = myStatus >> 1;
                }                                
                // Timestamp and unit come from the inputs value, not from the status value.
                valueToUpdate.LastUpdateDate = aVal.LastUpdateDate;
                valueToUpdate.DefaultUnit = aVal.DefaultUnit;
            }
        }
    }
}
