/*
 * Computes a boolean service value: true when any service reports an available state or a positive
 * integer value. CreateValue builds the empty CBool, then SetValue fills it and copies date and
 * unit from the first service.
 */
using Rennetix.Modules;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.Protocol
{
    internal class AtLeastOneStateAvailable : IValueStrategy
    {
        /// <summary>
        /// Turns each service value's Value string into an int for the positive-count test.
        /// </summary>
        private System.ComponentModel.Int32Converter _converter = new System.ComponentModel.Int32Converter();
        public CValue CreateValue(IServiceCfg cfg, List<IService> serviceList)
        {
            CValue val = new CBool();
            val.ServiceName = cfg.FinalServiceName;
            return val;
        }

        public void SetValue(CValue valueToUpdate, List<IService> serviceList, object param)
        {
            // Anything but a CBool, or a null or empty list, leaves the value untouched. The
            // integer test runs only if no service has an available state.
            if (valueToUpdate is CBool && serviceList != null && serviceList.Count() > 0)
            {
                // The count check throws if any Value does not parse as an int.
                (valueToUpdate as CBool).TypedValue =
                    serviceList.Any(s => s.GetServiceValue(param) is IStatesAvailable && (s.GetServiceValue(param) as IStatesAvailable).StatesAvailable.Any(sa => sa.IsAvailable)) ||
                    serviceList.Any(s => s.GetServiceValue(param) != null && (int)_converter.ConvertFromString(s.GetServiceValue(param).Value) > 0);
                // Metadata comes from the first service alone, even when another one made the
                // result true.
                CValue val = serviceList[0].GetServiceValue(param);
                if (val != null)
                {
                    valueToUpdate.LastUpdateDate = val.LastUpdateDate;
                    valueToUpdate.DefaultUnit = val.DefaultUnit;
                }
            }
        }
    }
}
