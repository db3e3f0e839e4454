/*
 * Builds the analog input section from three services: the first supplies the section with its
 * inputs and units, the second and third supply absolute values for inputs 0 and 1. Those values
 * are written into the first service's inputs, then two enabled meters are built from them,
 * parsing units by name into AnalogicalIOUnit. The result's date is the time of the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Services;
using Rennetix.Modules;

namespace Rennetix.Protocol
{
	internal class EciAnalogInputMetersStrategy : IValueStrategy
	{
		#region IValueStrategy implementation

		public CValue CreateValue(IServiceCfg cfg, List<IService> serviceList)
		{
			return new CSectionContentAnalogicalInputsECI();
		}

		/// <summary>
		/// Sets the value for services like AnalogMetersECI
		/// </summary>
		/// <param name="valueToUpdate">Value to update for services.</param>
		/// <param name="serviceList">List of services.</param>
		/// <param name="param">Parameter.</param>
		public void SetValue(CValue valueToUpdate, List<IService> serviceList, object param)
		{
			if (serviceList != null && serviceList.Any())
			{
				var value = valueToUpdate as CSectionContentAnalogicalInputsECI;
				var firstValue = serviceList[0].GetServiceValue(param) as CSectionContentAnalogicalInputsECI;
				// Meters is cleared so each call ends with exactly two meters instead of adding to
				// earlier ones.
				value.Meters.Clear();
				(valueToUpdate as CSectionContentAnalogicalInputsECI).AnaLogicInputs.Clear();
				// The list must hold at least three services and the section at least two inputs,
				// or indexing throws.
				CValue AIAbsVal = serviceList[1].GetServiceValue(param);
				CValue AIAbsValP2 = serviceList[2].GetServiceValue(param);
				// The absolute values are written onto the first service's own input objects,
				// which then become this value's inputs at the end.
				firstValue.AnaLogicInputs[0].AbsoluteValue = AIAbsVal.Value;
				firstValue.AnaLogicInputs[1].AbsoluteValue = AIAbsValP2.Value;
				// Add meters to the value to update
				value.Meters.Add(new CAnalogicMeter()
				{
					AbsoluteValue = Convert.ToDouble(firstValue.AnaLogicInputs[0].AbsoluteValue),
					Enable = true,
					LastUpdateDate = AIAbsVal.LastUpdateDate,
					Unit = (AnalogicalIOUnit)Enum.Parse(typeof(AnalogicalIOUnit), firstValue.AnaLogicInputs[0].Unit.ToString())
				});
				value.Meters.Add(new CAnalogicMeter()
				{
					AbsoluteValue = Convert.ToDouble(firstValue.AnaLogicInputs[1].AbsoluteValue),
					Enable = true,
					LastUpdateDate = AIAbsVal.LastUpdateDate,
					Unit = (AnalogicalIOUnit)Enum.Parse(typeof(AnalogicalIOUnit), firstValue.AnaLogicInputs[1].Unit.ToString())
				});
				value.AnaLogicInputs = firstValue.AnaLogicInputs;
				valueToUpdate.LastUpdateDate = DateTime.Now;
				valueToUpdate.DefaultUnit = firstValue.DefaultUnit;
			}
		}
		#endregion
	}
}
