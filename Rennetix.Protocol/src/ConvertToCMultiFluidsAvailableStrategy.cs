/*
 * Turns the first service's measuring-point configuration into a list of fluid availability
 * entries, one per point whose type is Fluid, each keeping the point's index and availability
 * flag.
 */
using System.Collections.Generic;
using System.Linq;
using Rennetix.Modules;
using Rennetix.Services;
using Rennetix.DCSDataAccessLayer;
using System;
using Rennetix.Services.Service.Cfg;

namespace Rennetix.Protocol
{
	class ConvertToCMultiFluidsAvailableStrategy : IValueStrategy
	{
		public CValue CreateValue(IServiceCfg cfg, List<IService> serviceList)
		{
			return new CMultiFluidsAvailable();
		}

		public void SetValue(CValue valueToUpdate, List<IService> serviceList, object param)
		{
		if (serviceList != null && serviceList.Any())
			{
                var value = valueToUpdate as CMultiFluidsAvailable;
                value.MultiFluidsAvailable.Clear();
				var firstValue = serviceList[0].GetServiceValue(param);
				var points = firstValue as CCfgMeasuringPoints;
				// Points are matched by comparing their Type text with the enum member's name, so
				// the type string must match that name exactly to be counted.
				value.MultiFluidsAvailable = points.Points.Where(p => p.Type == MeasuringPointType.Fluid.ToString())
					.Select(p => new CMultiFluidAvailable(p.Index, p.IsAvailable)).ToList<IMultiFluidAvailable>();
				valueToUpdate.LastUpdateDate = firstValue.LastUpdateDate;
				valueToUpdate.DefaultUnit = firstValue.DefaultUnit;
			}
		}
	}
}
