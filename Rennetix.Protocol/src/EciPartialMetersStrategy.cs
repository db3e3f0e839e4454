/*
 * Rescales meter readings by a weight: each service value whose name contains Meter is multiplied
 * by the IWeightInput value, the weight entry itself becomes 1.0, and other entries pass through
 * unchanged.
 */
using Ixvetia.Framework.Extension;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rennetix.Modules;
using Rennetix.Services;

namespace Rennetix.Protocol
{
	public class EciPartialMetersStrategy : IValueStrategy
	{
		const string WeightInputService = "IWeightInput";
		#region IValueStrategy implementation

		public CValue CreateValue(IServiceCfg cfg, List<IService> serviceList)
		{
			return new CValueList() { ServiceName = cfg.FinalServiceName };
		}

		/// <param name="valueToUpdate">Value to update for services.</param>
		/// <param name="serviceList">List of services.</param>
		/// <param name="param">Parameter.</param>
		public void SetValue(CValue valueToUpdate, List<IService> serviceList, object param)
		{
			// Parses and formats with the invariant culture, so "2.5" with weight 4 gives "10".
			Func<string, double, string> convertToDouble = (value, weight) => { return (Convert.ToDouble(value, CultureInfo.InvariantCulture) * weight).ToString(CultureInfo.InvariantCulture); };

			if (serviceList != null && serviceList.Any())
			{
				var valueList = valueToUpdate as CValueList;

				// The query is deferred, so services are read once while finding the weight and
				// again when the list is built.
				var srvptList = serviceList.Select(item => (CValue)item.GetServiceValue(param));
				// An IWeightInput service must be present and return a value; otherwise the lookup
				// yields null and reading Value throws.
				double weight = Convert.ToDouble(srvptList.FirstOrDefault(item => item.ServiceName == WeightInputService).Value, CultureInfo.InvariantCulture);

				valueList.ValueList = srvptList.Select(item => item.ServiceName == WeightInputService ? new CValueAG(item.ServiceName, "1.0", ServiceValueType.DownloadType) :
					item.ServiceName.Contains("Meter") ? new CValueAG(item.ServiceName, convertToDouble(item.Value, weight), ServiceValueType.DownloadType) : item ).ToList<IValue>();
			}
		}
		#endregion
	}
}
