using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using log4net;
using Rennetix.Services;

namespace Rennetix.Protocol
{
    /// <summary>
    /// Service Value strategy to sum the values of the services
    /// </summary>
    internal class SumStrategy : IValueStrategy
    {
        /// <summary>
        /// Gets default value
        /// </summary>
        /// <param name="cfg">Service cfg</param>
        /// <param name="serviceList">Service list</param>
        /// <returns>Default value</returns>
        public CValue CreateValue(Rennetix.Modules.IServiceCfg cfg, List<Rennetix.Modules.IService> serviceList)
        {
            // The aggregated value starts empty; SetValue writes the sum into it.
            return new CValueAG();
        }

        /// <summary>
        /// Sets the value to the value to update
        /// </summary>
        /// <param name="valueToUpdate">The value to update</param>
        /// <param name="serviceList">The list of service to sum</param>
        /// <param name="param">The parameter</param>
        public void SetValue(CValue valueToUpdate, List<Rennetix.Modules.IService> serviceList, object param)
        {
            // A null or empty service list leaves the previous sum untouched.
            if (serviceList != null && serviceList.Count() > 0)
            {
                var valueToAdd = 0.0;
                foreach (var iService in serviceList)
                {
                    var valueString = iService.GetServiceValue(param)?.Value;
                    var value = 0.0;
                    // Only an optional sign and decimal point are accepted, in the invariant
                    // culture, so "1,5" or "1e3" fail and are logged.
                    if (double.TryParse(valueString, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value))
                    {
                        // Unparsable values are skipped, so the sum covers only the readable
                        // inputs; 2.5 plus an unreadable value gives 2.5.
                        valueToAdd += value;
                    }
                    else
                    {
                        _logger.Error(string.Format("Unable to parse the value::Service={0}::Value={1}", valueToUpdate.ServiceName, valueString));
                    }
                }
                // Timestamp and unit are copied from the first service.
                var previousServiceValue = serviceList[0].GetServiceValue(param);
                valueToUpdate.Value = valueToAdd.ToString(CultureInfo.InvariantCulture);
                if (previousServiceValue != null)
                {
                    valueToUpdate.LastUpdateDate = previousServiceValue.LastUpdateDate;
                    valueToUpdate.DefaultUnit = previousServiceValue.DefaultUnit;
                }

            }

        }

        private readonly ILog _logger = LogManager.GetLogger(typeof(SumStrategy));
    }
}
