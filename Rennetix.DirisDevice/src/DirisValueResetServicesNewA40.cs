using System;
using System.Collections.Generic;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.Services.Metrology;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// DIRIS device reset service type for current value
    /// </summary>
    public class DirisValueResetServicesNewA40 : DirisValueResetServicesIxx
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueResetServicesNewA40()
        {
            // The Modbus value and the reset-service container are created here so the overrides
            // below never see them null.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }
        #endregion

        #region Abstract method
        /// <summary>
        /// The list order sets the order of the choices shown to the user. All of the Retrieves*
        /// builders are inherited.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            IResetService partialEnergiesResetSvc = RetrievesPartialEnergyResetServices();
            IResetService avgMinMaxResetSvc = RetrievesAvgMinMaxResetServices();
            IResetService minMaxResetSvc = RetrievesMinMaxResetServices();
            IResetService partialCountersResetSvc = RetrievesPartialTimeCounterResetServices();
            IResetService loadCurveResetSvc = RetrievesLoadCurveResetServices();
            IResetService memoryEventsResetSvc = RetrievesMemoryEventsResetServices();
            IResetService networkMinMaxResetSvc = RetrievesNetworkMinMaxResetServices();
            IResetService partialTariffMeterResetSvc = RetrievesPartialTariffMeterResetServices();
            IResetService factoryResetSvc = RetrievesFactoryResetServices();
            IResetService partialConsumptionCurvesResetSvc = RetrievesConsumptionCurvesResetServices();

            (ServiceValue as CResetServices).AvailableValues = new List<IResetService>() { partialEnergiesResetSvc, avgMinMaxResetSvc, minMaxResetSvc, partialCountersResetSvc, loadCurveResetSvc, memoryEventsResetSvc, 
                                                                                                                  networkMinMaxResetSvc, partialTariffMeterResetSvc, factoryResetSvc, partialConsumptionCurvesResetSvc};
        }

        /// <summary>
        /// The base class adds its writes first, and the model-specific registers are appended
        /// after them.
        /// </summary>
        protected override List<WriteParameter> GetWriteParameters(string s_dev_name, ServiceCfg service, CValue value, object param)
        {
            // The STORE_* and partial tariff addresses below are shifted by this offset. The
            // network, event, factory and partial-counter registers never are.
            UInt16 loadNumberOffset = 0;    // Not a Load Curve Resert Service, so loadNumberOffset = 0 by default
            List<WriteParameter> writeParams = base.GetWriteParameters(s_dev_name, service, value, param);

            CResetServices resetServiceValues = value as CResetServices;
            if (resetServiceValues != null)
            {
                // Adjust the loadNumberOffset only if this reset service needs by GUI to apply to a given Load Curve (identified as GUI parameter)
                CLoadNumberParam loadCurveIndexParam = param as CLoadNumberParam;
                // A LoadNumber of 0 or 1 keeps the base addresses. Each step above that moves them
                // by 0x800. For example, LoadNumber 3 gives 2 * 0x800 = 0x1000, so STORE_MINMAX is
                // written to 0x5E82.
                if (loadCurveIndexParam != null)
                {
                    // The offset applied to Reset Command base address depending on the Load Curve Index
                    loadNumberOffset = ((param as CLoadNumberParam).LoadNumber > 1) ? (UInt16)(((param as CLoadNumberParam).LoadNumber - 1) * 0x800) : (UInt16)0x00;
                }

                // STORE_MINMAX reset
                writeParams.Add(new WriteParameter((UInt16)(0x4E82 + loadNumberOffset), GetCombinationMinMaxReset(resetServiceValues)));

                // STORE_AVG reset
                writeParams.Add(new WriteParameter((UInt16)(0x4E81 + loadNumberOffset), GetCombinationAvgMinMaxReset(resetServiceValues)));

                // Partial Tariff Meter reset
                writeParams.Add(new WriteParameter((UInt16)(0x4E83 + loadNumberOffset), GetCombinationPartialTariffMeter(resetServiceValues)));

                // Network profile reset (min / max)
                writeParams.Add(new WriteParameter(0x9370, GetCombinationNetworkMinMaxReset(resetServiceValues)));

                // Memory events reset
                writeParams.Add(new WriteParameter(0x0220, GetCombinationMemoryEvents(resetServiceValues)));

                //Factory reset
                writeParams.Add(new WriteParameter(0xE200, GetFactoryResetRegisterValue(resetServiceValues)));

                //Partial counters reset
                writeParams.Add(new WriteParameter(0x4E80, GetCombinationPartialCounters(resetServiceValues)));

                //Consumption Curves reset
                writeParams.Add(new WriteParameter(0x0220, GetCombinationConsumptionCurves(resetServiceValues)));
            }

            // A non-CResetServices value returns only the base class writes.
            return writeParams;
        }
        #endregion
    }
}
