/*
 * Passes the first service's integer value through the AtsNetworkType enum and writes it back as
 * an invariant-culture number under the fixed name INetworkType.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rennetix.Services;
using Rennetix.Modules;

namespace Rennetix.Protocol
{
	class AtsNetworkTypeStrategy : IValueStrategy
	{
		public CValue CreateValue(IServiceCfg cfg, List<IService> serviceList)
		{
			var csat = new CValueAG();

			csat.ServiceName = "INetworkType";
			return csat;
		}

		public void SetValue(CValue valueToUpdate, List<IService> serviceList, object param)
		{
			if (serviceList != null && serviceList.Any())
			{
				AtsNetworkType serviceNetworkType = AtsNetworkType.NotAvailable;
				var atsNetworkType = serviceList[0].GetServiceValue(param);
				var value = int.Parse(atsNetworkType?.Value, System.Globalization.CultureInfo.InvariantCulture);
				// Enum.Parse on a numeric string accepts any integer, even one with no named
				// member, so the value written back equals the parsed number; a non-numeric value
				// makes int.Parse throw, and nothing here catches it.
				serviceNetworkType = (AtsNetworkType)Enum.Parse(typeof(AtsNetworkType), value.ToString());
				valueToUpdate.Value = ((int)serviceNetworkType).ToString(CultureInfo.InvariantCulture);
				valueToUpdate.LastUpdateDate = atsNetworkType.LastUpdateDate;
				valueToUpdate.DefaultUnit = atsNetworkType.DefaultUnit;
			}
		}
	}
}
