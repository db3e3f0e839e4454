/*
 * Collects every service's value for the parameter into one CValueList and copies date and unit
 * from the first. CreateValue must run first because it stores the configuration used when the
 * value has no name; any exception is logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Rennetix.Services;
using Rennetix.Modules;

namespace Rennetix.Protocol
{
	public class DebugStrategy : IValueStrategy
	{
		readonly ILog _logger = LogManager.GetLogger(typeof(DebugStrategy));
		IServiceCfg _servicecfg;
		#region IValueStrategy implementation

		public CValue CreateValue(IServiceCfg cfg, List<IService> serviceList)
		{
			_servicecfg = cfg;
			return new CValueList() { ServiceName = cfg.FinalServiceName };
		}

		public void SetValue(CValue valueToUpdate, List<IService> serviceList, object param)
		{
			try
			{
				if (serviceList != null && serviceList.Count() > 0)
				{
					var firstValue = serviceList[0].GetServiceValue(param);
					if (string.IsNullOrEmpty(valueToUpdate.ServiceName))
					{
						valueToUpdate.ServiceName = _servicecfg.ServiceName;
					}
					var valueList = valueToUpdate as CValueList;
					// Null values are kept, so the list holds one entry per service, in service
					// order.
					valueList.ValueList = serviceList.Select(s => s.GetServiceValue(param)).ToList<IValue>();
					valueToUpdate.DefaultUnit = firstValue.DefaultUnit;
					valueToUpdate.LastUpdateDate = firstValue.LastUpdateDate;
				}
			}
			catch (Exception e)
			{
				_logger.Error(string.Format("Unable to set the value::Service={0}::Param={1}", valueToUpdate.ServiceName, param), e);
			}
		}
		#endregion
	}
}
