/*
 * Contract for building a service value with CreateValue, then refreshing it from services through
 * SetValue.
 */
using Rennetix.Modules;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.Protocol
{
    public interface IValueStrategy
    {
        CValue CreateValue(IServiceCfg Cfg, List<IService> _ServiceList);
        void SetValue(CValue valueToUpdate, List<IService> serviceList, object param);
    }
}
