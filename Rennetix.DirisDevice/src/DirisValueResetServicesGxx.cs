/*
 * Builds reset options and register writes for a device that adds slave histories to the memory
 * events reset of DirisValueResetServicesIxx. Three options are offered: partial time counters,
 * memory events and factory reset. A write produces three register entries in that order: the time
 * counter register, this class's memory events register 0x9D00 and the save register. The memory
 * events word ORs the base bits for alarm history, system events and average trends with five
 * slave bits. Each slave bit is set when any reset parameter of any selected option contains that
 * slave's name string.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueResetServicesGxx : DirisValueResetServicesIxx
    {
        /// <summary>
        /// These are plain strings rather than typeof names. The same constant is both added to the
        /// memory events option and searched for with Contains, so the two sides stay in step.
        /// </summary>
        protected const string SLAVE_LOAD_CURVE_SERVICE_NAME = "Rennetix.Services.Energy.ISlavesPPositiveHistory";
        protected const string SLAVE_EN50160_EVENTS_SERVICE_NAME = "Rennetix.Services.Energy.ISlavesEN50160Events";
        protected const string SLAVE_ALARM_HISTORY_SERVICE_NAME = "Rennetix.Services.Energy.ISlavesAlarmHistory";
        protected const string SLAVE_CONSUMPTION_CURVES_SERVICE_NAME = "Rennetix.Services.Energy.ISlavesConsumptionCurves";
        protected const string SLAVE_AVERAGE_TRENDS_SERVICE_NAME = "Rennetix.Services.Energy.ISlavesAverageTrends";

        #region CONSTANTS
        //For Slaves Events
        private const ushort SLAVE_ALARM_HISTORY_RESET_VAL      = 0x0020;
        /// <summary>
        /// The slave bits 0x0020 through 0x0200 are distinct single bits, so they combine by OR
        /// without overlap.
        /// </summary>
        private const ushort SLAVE_EN50160_EVENTS_RESET_VAL     = 0x0040;
        private const ushort SLAVE_CONSUMPTION_CURVES_RESET_VAL = 0x0080;
        private const ushort SLAVE_AVERAGE_TRENDS_RESET_VAL     = 0x0100;
        private const ushort SLAVE_LOAD_CURVE_RESET_VAL         = 0x0200;

        /// <summary>
        /// Gxx has its own memory events register instead of the shared MEMORY_EVENTS_RESET_ADDR.
        /// </summary>
        protected const ushort MEMORY_EVENTS_RESET_ADDR = 0x9D00;
        #endregion
        #region CONSTRUCTOR
        public DirisValueResetServicesGxx()
        {
        }
        #endregion

        #region GENERIC READ/WRITE METHODS
        /// <summary>
        /// Options are listed as partial time counter, memory events, then factory reset. If
        /// m_serviceValue is not a CResetServices, the list is left as it was.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            IResetService dirisCounter = RetrievesPartialTimeCounterResetServices();
            IResetService eventReset   = RetrievesMemoryEventsResetServices();
            IResetService factoryReset = RetrievesFactoryResetServices();

            CResetServices serviceValue = m_serviceValue as CResetServices;
            if (serviceValue != null)
            {
                serviceValue.AvailableValues = new List<IResetService>();
                serviceValue.AvailableValues.Add(dirisCounter);
                serviceValue.AvailableValues.Add(eventReset);
                serviceValue.AvailableValues.Add(factoryReset);
            }
        }

        /// <summary>
        /// Overrides the base option so that one choice covers the alarm history type name, system
        /// events, average trends and all five slave names.
        /// </summary>
        protected override IResetService RetrievesMemoryEventsResetServices()
        {
            IResetService memoryEventService = new CResetService();
            memoryEventService.ResetParameters.Add(typeof(IAlarmHistory).FullName.ToString());
            memoryEventService.ResetParameters.Add(SYSTEM_EVENTS_SERVICE_NAME);
            memoryEventService.ResetParameters.Add(AVERAGE_TRENDS_SERVICE_NAME);
            memoryEventService.ResetParameters.Add(SLAVE_LOAD_CURVE_SERVICE_NAME);
            memoryEventService.ResetParameters.Add(SLAVE_EN50160_EVENTS_SERVICE_NAME);
            memoryEventService.ResetParameters.Add(SLAVE_ALARM_HISTORY_SERVICE_NAME);
            memoryEventService.ResetParameters.Add(SLAVE_CONSUMPTION_CURVES_SERVICE_NAME);
            memoryEventService.ResetParameters.Add(SLAVE_AVERAGE_TRENDS_SERVICE_NAME);
            return memoryEventService;
        }


        /// <summary>
        /// Does not call the base method, so only these three entries are produced, and all three
        /// are present even when a word is 0. A value other than CResetServices gives an empty
        /// list.
        /// </summary>
        protected override List<WriteParameter> GetWriteParameters(string s_dev_name, ServiceCfg service, CValue value,  object param)
        {
            List<WriteParameter> writeParameters = new List<WriteParameter>();
            CResetServices serviceValue = value as CResetServices;
            if (serviceValue != null)
            {            
                writeParameters.Add(new WriteParameter(PARTIAL_TIME_COUNTER_RESET_ADDRESS, GetCombinationTimeCounterPartial(serviceValue)));
                // Within this class the name resolves to the 0x9D00 constant declared here.
                writeParameters.Add(new WriteParameter(MEMORY_EVENTS_RESET_ADDR, GetCombinationMemoryEvents(serviceValue)));
                writeParameters.Add(new WriteParameter(SAVE_REGISTER_ADDRESS, GetFactoryResetRegisterValue(serviceValue)));
            }
            return writeParameters;
        }

        /// <summary>
        /// OR on ushort values yields an int, hence the cast. Selecting the memory events option,
        /// which carries all eight names, sets every slave bit (0x03E0 together) plus whatever the
        /// three base methods return.
        /// </summary>
        protected override ushort GetCombinationMemoryEvents(CResetServices serviceValue)
        {
            return (ushort)(GetCombinationAlarmHistory(serviceValue) 
                          | GetCombinationSystemEvents(serviceValue) 
                          | GetCombinationAverageTrends(serviceValue)
                          | GetCombinationSlavesLoadCurve(serviceValue)
                          | GetCombinationSlavesEN50160Events(serviceValue)
                          | GetCombinationSlavesAlarmHistory(serviceValue)
                          | GetCombinationSlavesConsumptionCurves(serviceValue)
                          | GetCombinationSlavesAverageTrends(serviceValue));
        }

        /// <summary>
        /// For each selected option, Where keeps the names containing the constant, and Select ORs
        /// 0x0200 into regVal as a side effect. FirstOrDefault runs that for the first match only
        /// and returns regVal, or 0 when nothing matches. The result is 0x0200 if any selected
        /// option names the slave load curve, otherwise 0.
        /// </summary>
        protected static ushort GetCombinationSlavesLoadCurve(CResetServices serviceValue)
        {
            ushort regVal = 0;
            serviceValue.SelectedValues.ForEach(item =>
            {
                regVal |= item.ResetParameters.Where(serviceName => serviceName.Contains(SLAVE_LOAD_CURVE_SERVICE_NAME))
                                             .Select(svc => regVal |= SLAVE_LOAD_CURVE_RESET_VAL)
                                             .FirstOrDefault();
            });
            return regVal;
        }

        /// <summary>
        /// Same pattern, giving 0x0040 when a selected name contains the slave EN50160 events name,
        /// otherwise 0.
        /// </summary>
        protected static ushort GetCombinationSlavesEN50160Events(CResetServices serviceValue)
        {
            ushort regVal = 0;
            serviceValue.SelectedValues.ForEach(item =>
            {
                regVal |= item.ResetParameters.Where(serviceName => serviceName.Contains(SLAVE_EN50160_EVENTS_SERVICE_NAME))
                                             .Select(svc => regVal |= SLAVE_EN50160_EVENTS_RESET_VAL)
                                             .FirstOrDefault();
            });
            return regVal;
        }

        /// <summary>
        /// Same pattern for slave alarm history, giving 0x0020 or 0.
        /// </summary>
        protected static ushort GetCombinationSlavesAlarmHistory(CResetServices serviceValue)
        {
            ushort regVal = 0;
            serviceValue.SelectedValues.ForEach(item =>
            {
                regVal |= item.ResetParameters.Where(serviceName => serviceName.Contains(SLAVE_ALARM_HISTORY_SERVICE_NAME))
                                             .Select(svc => regVal |= SLAVE_ALARM_HISTORY_RESET_VAL)
                                             .FirstOrDefault();
            });
            return regVal;
        }

        /// <summary>
        /// Same pattern for slave consumption curves, giving 0x0080 or 0.
        /// </summary>
        protected static ushort GetCombinationSlavesConsumptionCurves(CResetServices serviceValue)
        {
            ushort regVal = 0;
            serviceValue.SelectedValues.ForEach(item =>
            {
                regVal |= item.ResetParameters.Where(serviceName => serviceName.Contains(SLAVE_CONSUMPTION_CURVES_SERVICE_NAME))
                                             .Select(svc => regVal |= SLAVE_CONSUMPTION_CURVES_RESET_VAL)
                                             .FirstOrDefault();
            });
            return regVal;
        }

        /// <summary>
        /// Same pattern for slave average trends, giving 0x0100 or 0.
        /// </summary>
        protected static ushort GetCombinationSlavesAverageTrends(CResetServices serviceValue)
        {
            ushort regVal = 0;
            serviceValue.SelectedValues.ForEach(item =>
            {
                regVal |= item.ResetParameters.Where(serviceName => serviceName.Contains(SLAVE_AVERAGE_TRENDS_SERVICE_NAME))
                                             .Select(svc => regVal |= SLAVE_AVERAGE_TRENDS_RESET_VAL)
                                             .FirstOrDefault();
            });
            return regVal;
        }

        #endregion
    }
}
