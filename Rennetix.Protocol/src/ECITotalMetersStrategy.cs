/*
 * Copies the first service's impulse meters, keeping only enabled ones, after stamping each meter
 * with its position in the full list.
 */
using System.Collections.Generic;
using System.Linq;
using Rennetix.Services;
using Rennetix.Modules;

namespace Rennetix.Protocol
{
	internal class EciTotalMetersStrategy : IValueStrategy
	{
		#region IValueStrategy implementation

		public CValue CreateValue(IServiceCfg cfg, List<IService> serviceList)
		{
			return new CImpulseMeters();
		}

		/// <param name="valueToUpdate">Value to update for services.</param>
		/// <param name="serviceList">List of services.</param>
		/// <param name="param">Parameter.</param>
		public void SetValue(CValue valueToUpdate, List<IService> serviceList, object param)
		{
			if (serviceList != null && serviceList.Any())
			{
				var value = valueToUpdate as CImpulseMeters;
				var firstValue = serviceList[0].GetServiceValue(param) as CImpulseMeters;
				var metersList = firstValue.Meters;
				foreach (var m in metersList)
				{
					// Indexes are assigned before filtering so a kept meter remembers its original
					// position; with only meters 0 and 2 enabled, the result holds indexes 0 and
					// 2. IndexOf returns the first equal element, so equal entries get the same
					// index.
					m.Index = metersList.IndexOf(m);
				}
				value.Meters = metersList.Where(item => item.Enable).ToList();
				valueToUpdate.LastUpdateDate = firstValue.LastUpdateDate;
				valueToUpdate.DefaultUnit = firstValue.DefaultUnit;
			}
		}
		#endregion
	}
}
