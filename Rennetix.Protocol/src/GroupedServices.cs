using System.Collections.Generic;
using System.Linq;
using log4net;
using Rennetix.Modules;
using Rennetix.Services;


namespace Rennetix.Protocol
{
    /// <summary>
    /// This class is used to create and set the value of a group of services.
    /// </summary>
    /// <remarks>
    /// <para>This class is a strategy that is called only by the ComplexService. </para>
    /// <para>In this class the configuration of the read service is done in a specific way : 
    /// for each IServiceCfg configured inside it, 
    /// an IService will be created to handle a specific value.</para>
    /// <para>The returned value of the created value is a collection of values 
    /// which contains the services value created</para>
    /// </remarks>
    public class GroupedServices : IValueStrategy
    {
        /// <summary>
        /// Logger
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(typeof(GroupedServices));

        /// <summary>
        /// Kept from CreateValue so SetValue can supply a service name; SetValue before CreateValue
        /// leaves it null.
        /// </summary>
        private IServiceCfg _servicecfg;
        /// <summary>
        /// Create the default value.
        /// </summary>
        /// <param name="cfg">The default value</param>
        /// <param name="serviceList">The list of service grouped</param>
        /// <returns>Returns the created value.</returns>
        public CValue CreateValue(IServiceCfg cfg, List<IService> serviceList)
        {
            // Must run before SetValue, which depends on this stored configuration.
            _servicecfg = cfg;
            // The initial list is read with a null parameter.
            return new CValueList 
            { 
                ServiceName = cfg.FinalServiceName,
                ValueList = serviceList.Select(s => s.GetServiceValue(null)).ToList<IValue>()
            };
        }

        /// <summary>
        /// Sets the value to the value to update.
        /// </summary>
        /// <param name="valueToUpdate">The value to update</param>
        /// <param name="serviceList">The list of services.</param>
        /// <param name="param">The parameter of the UnderlyingDevice to read the services.</param>
        public void SetValue(CValue valueToUpdate, List<IService> serviceList, object param)
        {
            // Any failure is logged and the previous value is kept.
            try
            {
                if (serviceList != null && serviceList.Count() > 0)
                {

                    // Unit and timestamp of the group come from the first service.
                    var firstService = serviceList[0].GetServiceValue(param);

                    // Keeps a name already set, otherwise falls back to the configured service
                    // name.
                    if (string.IsNullOrEmpty(valueToUpdate.ServiceName))
                    {
                        valueToUpdate.ServiceName = _servicecfg.ServiceName;
                    }
                    (valueToUpdate as CValueList).ValueList = serviceList.Select(s => s.GetServiceValue(param)).ToList<IValue>();
                    valueToUpdate.DefaultUnit = firstService.DefaultUnit;
                    valueToUpdate.LastUpdateDate = firstService.LastUpdateDate;

                }
            }
            catch (System.Exception e)
            {
                _logger.Error(string.Format("Unable to set the value::Service={0}::Param={1}", valueToUpdate.ServiceName, param), e);
            }
        }

    }
}
