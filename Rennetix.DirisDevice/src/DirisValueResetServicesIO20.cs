/*
 * Offers three IO20 resets: partial time counters, memory events and factory settings.
 * GetWriteParameters adds the memory events and factory reset registers after the base list. The
 * memory events value comes from the overridden GetCombinationMemoryEvents, which ORs only the
 * alarm history and average trends bits. RetrievesMemoryEventsResetServices is overridden to list
 * just those two names, so the offered entry and the computed bits stay in step.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reset service for the IO20 model: partial time counters, memory events and factory settings.
    /// </summary>
    public class DirisValueResetServicesIO20 : DirisValueResetServicesIxx
    {
        #region CONSTRUCTOR
        public DirisValueResetServicesIO20()
        {
            m_protoValue = new ModBusValue();
            // UpdateServiceValue casts m_serviceValue to CResetServices, so this field must stay
            // of that type.
            m_serviceValue = new CResetServices();
        }
        #endregion

        #region GENERIC READ/WRITE METHODS
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            IResetService dirisCounter  = RetrievesPartialTimeCounterResetServices();
            IResetService eventReset    = RetrievesMemoryEventsResetServices();
            // A new list replaces the earlier one on each call, and the order here sets the order
            // of AvailableValues.
            IResetService factoryReset  = RetrievesFactoryResetServices();
            ((CResetServices)m_serviceValue).AvailableValues = new List<IResetService> { dirisCounter, eventReset, factoryReset };
        }

        protected override List<WriteParameter> GetWriteParameters(string s_dev_name, ServiceCfg service, CValue value, object param)
        {
            List<WriteParameter> writeParameters = base.GetWriteParameters(s_dev_name, service, value, param);
            CResetServices serviceValue = value as CResetServices;
            if (serviceValue != null)
            { 
                writeParameters.Add(new WriteParameter(MEMORY_EVENTS_RESET_ADDR, GetCombinationMemoryEvents(serviceValue)));
                writeParameters.Add(new WriteParameter(SAVE_REGISTER_ADDRESS, GetFactoryResetRegisterValue(serviceValue)));
            }
            // Without a CResetServices value, only the base parameters come back.
            return writeParameters;
        }

        /// <summary>
        /// Memory events here cover only alarm history and average trends, matching the parameters
        /// listed below.
        /// </summary>
        protected override ushort GetCombinationMemoryEvents(CResetServices serviceValue)
        {
             // Bits for system events or other groups are not added here, even when such names are
             // selected.
             return (ushort)(GetCombinationAlarmHistory(serviceValue) | GetCombinationAverageTrends(serviceValue));
        }

        #endregion

        #region SERVICES

        /// <summary>
        /// Entries must match the bits combined in GetCombinationMemoryEvents, or a selection
        /// writes no bit.
        /// </summary>
        protected override IResetService RetrievesMemoryEventsResetServices()
        {
            IResetService memoryEventService = new CResetService();
            memoryEventService.ResetParameters.Add(typeof(IAlarmHistory).FullName.ToString());
            memoryEventService.ResetParameters.Add(AVERAGE_TRENDS_SERVICE_NAME);
            return memoryEventService;
        }

        #endregion
    }
}
