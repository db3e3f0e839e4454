/*
 * Builds a list of every service's non-null value and, when that list names an analog output
 * service and a variable index, appends one more entry read on demand through the dynamic service.
 * CreateValue must run before SetValue, since it stores the configuration whose name fills an
 * empty ServiceName. Any error in SetValue is logged, not thrown.
 */
using log4net;
using Rennetix.Modules;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Framework.Extension;

namespace Rennetix.Protocol
{
	public class AddIAnalogOutputAbsVal : IValueStrategy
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
				if (serviceList != null && serviceList.Any())
				{
					var valueList = valueToUpdate as CValueList;
					// Services that return null are dropped, so the list can be shorter than
					// serviceList.
					valueList.ValueList = serviceList.Select(item => (CValue)item.GetServiceValue(param)).Where(item => item != null).ToList<IValue>();
					IValue firstvalue = valueList.ValueList.FirstOrDefault();
					valueToUpdate.ServiceName = string.IsNullOrEmpty(valueToUpdate.ServiceName) ? _servicecfg.ServiceName : valueToUpdate.ServiceName;
					valueToUpdate.DefaultUnit = firstvalue.DefaultUnit;
					valueToUpdate.LastUpdateDate = firstvalue.LastUpdateDate;
					var outputValue = ReadOutputValue(serviceList, valueList);
					if (outputValue != null)
					{
						valueList.ValueList.Add(outputValue);
						valueList.ValueList = valueList.ValueList;
					}
				}
			}
			catch (Exception e)
			{
				_logger.Error(string.Format("Unable to set the value::Service={0}::Param={1}", valueToUpdate.ServiceName, param), e);
			}
		}



		#endregion

		private static IValue ReadOutputValue(List<IService> serviceList, CValueList valueList)
		{
			IValue outputValue = null;
			var outputServiceName = valueList.ValueList.Where(item => item != null).FirstOrDefault(item => item.ServiceName == "IAnalogOutputServiceName")?.Value;
			var outputVarIndex = valueList.ValueList.Where(item => item != null).FirstOrDefault(item => item.ServiceName == "IAnalogOutputVarIndex")?.Value;
			// Both entries are looked up by service name in the list just built; when either is
			// missing or empty, nothing is read and null is returned.
			if (!StringExtension.IsNullOrEmpty(outputServiceName) && !StringExtension.IsNullOrEmpty(outputVarIndex))
			{
				var DynamicService = serviceList.FirstOrDefault(item => item.FinalServiceName == "IDynamicService") as IComplexService;
				ICmdResult result;
                // Holding the lock keeps attach, read and detach together, so two calls here
                // cannot interleave on the same dynamic service.
                lock(DynamicService)
                {
					DynamicService.AddSubService(outputServiceName);
					try
					{
						result = DynamicService.ReadServiceForced(DynamicService.DeviceName, new CLoadNumberParam(Convert.ToInt32(outputVarIndex)), false);
					}
					finally
					{
						// Removal sits in finally so the sub-service is detached even when the
						// forced read throws.
						DynamicService.RemoveSubService(outputServiceName);
					}
				}
				if (result?.Success == true)
				{
					var value = ((CValueList)result.Value).ValueList.FirstOrDefault();

					var csat = new CValueAG("IAnalogOutputAbsVal", value.Value, ServiceValueType.DownloadType)
					{
						DefaultUnit = value.DefaultUnit
					};
					outputValue = csat;
				}
			}
			return outputValue;

		}
	}
}
