/*
 * Builds a string service value that holds the pulse unit name for a numeric unit code read from
 * another service: CreateValue makes the empty CString, and SetValue fills it from the first
 * source service.
 */
namespace Rennetix.DirisDevice
{
    using System.Collections.Generic;
    using System.Linq;

    using Rennetix.Modules;
    using Rennetix.Protocol;
    using Rennetix.Services;

    internal class ConvertUnitToUnitName : IValueStrategy
    {
        public CValue CreateValue(IServiceCfg cfg, List<IService> serviceList)
        {
            CValue value = new CString();
            value.ServiceName = cfg.FinalServiceName;
            return value;
        }

        public void SetValue(CValue valueToUpdate, List<IService> serviceList, object param)
        {
            if (serviceList != null && serviceList.Any())
            {
                // Unit code comes from the first source service
                CValue source = serviceList[0].GetServiceValue(param);
                ushort unitCode = 0;
                // If the code is not a valid unsigned 16-bit number, the text is left unchanged,
                // but the date and default unit below are still copied from the source.
                if (ushort.TryParse(source.Value, out unitCode))
                {
                    (valueToUpdate as CString).TypedValue = EnumConversion.GetPulseUnit(unitCode, 1d, 0d).ToString();
                }

                valueToUpdate.LastUpdateDate = source.LastUpdateDate;
                valueToUpdate.DefaultUnit = source.DefaultUnit;
            }
        }
    }
}
