/*
 * Copies value, date and unit of the first service's value into a plain CValueAG named after the
 * configured final service name.
 */
using Rennetix.Modules;
using Rennetix.Services;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.Protocol
{
	public class CloneToValueAGStrategy : IValueStrategy
	{
		#region IValueStrategy implementation

		public CValue CreateValue(IServiceCfg cfg, List<IService> serviceList)
		{
			return new CValueAG() { ServiceName = cfg.FinalServiceName };
		}

		public void SetValue(CValue valueToUpdate, List<IService> serviceList, object param)
		{
			// A null or empty list leaves the target untouched; otherwise only the first service
			// is read and the rest are ignored.
			if (serviceList != null && serviceList.Count() > 0)
			{
				var service = serviceList.FirstOrDefault();
				var firstValue = service?.GetServiceValue(param);
				valueToUpdate.Value = firstValue.Value;
				valueToUpdate.LastUpdateDate = firstValue.LastUpdateDate;
				valueToUpdate.DefaultUnit = firstValue.DefaultUnit;
			}
		}
		#endregion
	}
}
