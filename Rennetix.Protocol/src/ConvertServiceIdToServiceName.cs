/*
 * Reads the first service's value as an integer service id and stores the matching name from the
 * ServiceIdDictionary singleton, along with that value's date and unit.
 */
using System.Collections.Generic;
using System.Linq;
using Rennetix.Services;
using Rennetix.Modules;
using Rennetix.DCSDataAccessLayer;

namespace Rennetix.Protocol
{
	class ConvertServiceIdToServiceName : IValueStrategy
	{
		public CValue CreateValue(IServiceCfg cfg, List<IService> serviceList)
		{
			var csat = new CValueAG();

			csat.ServiceName = cfg.FinalServiceName;

			return csat;
		}

		public void SetValue(CValue valueToUpdate, List<IService> serviceList, object param)
		{
			if (serviceList != null && serviceList.Count() > 0)
			{
                var firstValue = serviceList[0].GetServiceValue(param);
				// int.Parse uses the current culture and throws on a non-numeric value, which is
				// not caught here.
				valueToUpdate.Value = ServiceIdDictionary.GetInstance().GetNameFromId(int.Parse(firstValue.Value));
				valueToUpdate.LastUpdateDate = firstValue.LastUpdateDate;
				valueToUpdate.DefaultUnit = firstValue.DefaultUnit;
			}
		}
	}
}
