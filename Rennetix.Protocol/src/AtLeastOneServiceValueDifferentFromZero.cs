/*
 * Reduces several services to one boolean: true when any service's value, parsed as an integer, is
 * greater than zero; date and unit come from the first service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Rennetix.Services;
using Rennetix.Modules;

namespace Rennetix.Protocol
{
	class AtLeastOneServiceValueDifferentFromZero : IValueStrategy
	{
		Int32Converter _converter = new Int32Converter();
		#region IValueStrategy implementation

		public CValue CreateValue(IServiceCfg cfg, List<IService> serviceList)
		{
			var csat = new CBool();

			csat.ServiceName = cfg.FinalServiceName;
			return csat;
		}

		/// <summary>
		/// Sets the value for services like IConnectionState.
		/// </summary>
		/// <param name="valueToUpdate">Value to update for services.</param>
		/// <param name="serviceList">List of services.</param>
		/// <param name="param">Parameter.</param>
		public void SetValue(CValue valueToUpdate, List<IService> serviceList, object param)
		{
			// When the target is not a CBool or the list is empty, nothing changes and the
			// previous boolean stays.
			if (serviceList != null && valueToUpdate is CBool && serviceList.Count() > 0)
			{
				// For values "0" and "3" the result is true; for "0" and "-1" it is false, since
				// only values above zero count.
				var firstServiceValue = serviceList[0].GetServiceValue(param);

				(valueToUpdate as CBool).TypedValue = serviceList.Any(s => s.GetServiceValue(param) != null && (int)_converter.ConvertFromString(s.GetServiceValue(param).Value) > 0);
				// Date and unit are copied only when the first service has a value; otherwise the
				// old ones remain.
				if (firstServiceValue != null)
				{
					valueToUpdate.LastUpdateDate = firstServiceValue.LastUpdateDate;
					valueToUpdate.DefaultUnit = firstServiceValue.DefaultUnit;
				}
			}
		}

		#endregion
	}
}
