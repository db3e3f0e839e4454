using System.Collections.Generic;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Represents the Reset services for D70 devices.
    /// </summary>
    /// 
    public class DirisValueResetServicesD70 : DirisValueResetServicesGxx
    {

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueResetServicesD70"/> class.
        /// </summary>
        public DirisValueResetServicesD70()
        {            
            
        }

        #endregion

        #region Override method

        /// <summary>
        /// Updates the service value to set proper configuration on each request and response.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // The partial counter reset and the factory reset come from the Ixx helpers, but the
            // event reset uses this class's own override.
            IResetService typeCounterPartialReset = DirisValueResetServicesIxx.RetrievesPartialTimeCounterResetServices();
            IResetService typeEventsReset = RetrievesMemoryEventsResetServices();
            IResetService typeFactoryReset = DirisValueResetServicesIxx.RetrievesFactoryResetServices();

            CResetServices value = m_serviceValue as CResetServices;
            // Without this null check, a service value of another type would throw here.
            if(value!=null)
            {
                // The list is rebuilt on each call, always holding counter, events and factory
                // resets in that order.
                value.AvailableValues = new List<IResetService>();
                value.AvailableValues.Add(typeCounterPartialReset);
                value.AvailableValues.Add(typeEventsReset);
                value.AvailableValues.Add(typeFactoryReset);
            }
        }

        /// <summary>
        /// Retrieves the memory events reset services.
        /// </summary>
        /// <returns></returns>
        protected override IResetService RetrievesMemoryEventsResetServices()
        {
            // A single event reset clears every history listed here, including alarm history and
            // the slave curve, trend and event logs.
            IResetService typeEventsReset = new CResetService();
            typeEventsReset.ResetParameters.Add(typeof(IAlarmHistory).FullName.ToString());
            typeEventsReset.ResetParameters.Add(SYSTEM_EVENTS_SERVICE_NAME);
            typeEventsReset.ResetParameters.Add(SLAVE_LOAD_CURVE_SERVICE_NAME);
            typeEventsReset.ResetParameters.Add(SLAVE_EN50160_EVENTS_SERVICE_NAME);
            typeEventsReset.ResetParameters.Add(SLAVE_ALARM_HISTORY_SERVICE_NAME);
            typeEventsReset.ResetParameters.Add(SLAVE_CONSUMPTION_CURVES_SERVICE_NAME);
            typeEventsReset.ResetParameters.Add(SLAVE_AVERAGE_TRENDS_SERVICE_NAME);
            return typeEventsReset;
        }

        /// <summary>
        /// Gets the set of write parameters to be written from this service.
        /// </summary>
        /// <param name="s_dev_name">Name of the device on which this service/command should be performed.</param>
        /// <param name="service">The service.</param>
        /// <param name="value">The value.</param>
        /// <param name="param">The param.</param>
        /// <returns></returns>
        protected override List<WriteParameter> GetWriteParameters(string s_dev_name, ServiceCfg service, CValue value, object param)
        {
            // An empty list is returned when value is not a CResetServices, so nothing gets
            // written.
            List<WriteParameter> lstWriteParams = new List<WriteParameter>();
            CResetServices resetService = value as CResetServices;
            if (resetService != null)
            {
                // Each reset kind has its own register: 528 for the counter reset, 40192 for the
                // event reset and 57856 for the factory reset.
                lstWriteParams.Add(new WriteParameter(528, DirisValueResetServicesIxx.GetCombinationTimeCounterPartial(resetService)));
                lstWriteParams.Add(new WriteParameter(40192, GetCombinationMemoryEvents(resetService)));
                lstWriteParams.Add(new WriteParameter(57856, DirisValueResetServicesIxx.GetFactoryResetRegisterValue(resetService)));
            }         
            return lstWriteParams;
        }

        #endregion
       
    }
}
