/*
 * Expands packed output data into one CState per output. The first service returns a list whose
 * first entry is the output count and whose second is a hex bitmask of allowed sources; the second
 * service gives an input-type bitmask, the third a source number and the fourth a fail-safe text
 * placed in Name. Bit i of each mask describes output i.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rennetix.Services;
using Rennetix.Modules;

namespace Rennetix.Protocol
{
	internal class EciOutputMetersStrategy : IValueStrategy
	{
		#region IValueStrategy implementation

		public CValue CreateValue(IServiceCfg cfg, List<IService> serviceList)
		{
			return new CStates();
		}

		/// <param name="valueToUpdate">Value to update for services.</param>
		/// <param name="serviceList">List of services.</param>
		/// <param name="param">Parameter.</param>
		public void SetValue(CValue valueToUpdate, List<IService> serviceList, object param)
		{
			if (serviceList != null && serviceList.Any())
			{

				var value = valueToUpdate as CStates;
				var firstValue = serviceList[0].GetServiceValue(param);
				value.States.Clear();
				var svrOutputList = (firstValue as CValueList).ValueList;
				int NbOutput = int.Parse(svrOutputList[0].Value);
				// The first two characters (the prefix) are dropped and the remaining digits are
				// parsed as hex.
				int AllowedSource = int.Parse(svrOutputList[1].Value.Substring(2), NumberStyles.HexNumber);
				var source = serviceList[1].GetServiceValue(param);
				var sourceName = serviceList[2].GetServiceValue(param);
				var FailSafeMode = serviceList[3].GetServiceValue(param);
				int inputType = int.Parse(source?.Value);
				bool Available = (NbOutput > 0);
				IOStateActivity outputActivity;
				InputType inputActivity;
				// With a count of 3, the loop consumes the three lowest bits of each mask; a count
				// of zero adds no states.
				for (int i = 0; i < NbOutput; i++)
				{
					// Each pass reads bit 0 of both masks and both shift right at the end, so
					// output i uses bit i; with masks 0b101 and 0b001, output 0 sees bits 1 and 1,
					// output 1 sees 0 and 0, output 2 sees 1 and 0.
					outputActivity = (IOStateActivity)(AllowedSource & 0x01);
					inputActivity = (InputType)(inputType & 0x01);
					
					value.States.Add(new CState()
					{
						Available = Available,
						CurrentState = ((inputActivity == InputType.NO && outputActivity == IOStateActivity.ACTIVATED) || (inputActivity == InputType.NC && outputActivity == IOStateActivity.INACTIVATED)) ? (int)StateValues.State0 : (int)StateValues.State1,
						InitialState = (int)(outputActivity),
						Source = int.Parse(sourceName?.Value),
						Name = FailSafeMode?.Value.ToString(),
                        StateActivity = (int)(outputActivity)
					});

					inputType >>= 1;
					AllowedSource >>= 1;
				}

				valueToUpdate.LastUpdateDate = firstValue.LastUpdateDate;
				valueToUpdate.DefaultUnit = firstValue.DefaultUnit;
			}
		}
		#endregion
	}
}
